/*
 * Static entry points for the guide system: nearly every method forwards straight to a static
 * member of 졶.졍. IsGuideFinish is the one exception, reading only the client config. StartGuideId,
 * StartChapterName and DestroyGuide all reach an overload named 졶, chosen by argument type.
 */
using UnityEngine;

public static class GuideManager
{
	public const int m_guideStageId = 10000;
	public const int m_guideEventLogId = 60;
	/// <summary>
	/// Set back to false by GuideExitBattle when its step begins.
	/// </summary>
	public static bool m_isEnterBattle = false;

	public static void Init()
	{
		졶.졍.Init();
	}

	public static void StartGuideId(int guideId)
	{
		졶.졍.졶(guideId);
	}

	public static void StartChapterName(string name)
	{
		졶.졍.졶(name);
	}

	public static void TryContinueGuide()
	{
		졶.졍.젲();
	}

	public static void DestroyGuide(bool sendLog=true)
	{
		졶.졍.졶(sendLog);
	}
    
	public static void ResetTag()
	{
		졶.졍.젭();
	}

	public static bool IsGuiding()
	{
		return 졶.졍.젣();
	}

	public static void Update()
	{
		졶.졍.좂();
	}

	public static bool IsGuideFinish()
	{
		// Uses string equality, so a null chapter name gives false.
		return GlobalConfig.clientValue.guideChapterName == "Finish";
	}
}
