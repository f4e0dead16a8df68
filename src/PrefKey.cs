/*
 * Preference key names: editor-only scene and mode keys, plus two Quality instances giving each
 * quality option one key for the user's choice and one for the default.
 */
using UnityEngine;//avoid lose dependency

public class PrefKey
{
	// Editor only
	public const string MockMobileMode = "MockMobileMode" ;
	public const string LastActiveScenePath = "LastActiveScenePath" ;
	public const string TestSceneName = "TestSceneName" ;
	public const string TestScenePath = "TestScenePath" ;

	/// <summary>
	/// One key string per quality option; the two static instances differ only by prefix.
	/// </summary>
	public class Quality
	{
		public string AALv;
		public string TexLv;
		public string EnableRealtimeShadows;
		public string EnableRealtimeLights;
		public string UseSimpleShaders;
		public string EnablePostEffect;
		public string EnableVSync;
	}

	/// <summary>
	/// Keys with the UserQualitySettings_ prefix, e.g. AALv is UserQualitySettings_AALv.
	/// </summary>
	public static Quality UserQualitySettings = new Quality()
	{
		AALv = "UserQualitySettings_AALv",
		TexLv = "UserQualitySettings_TexLv",
		EnableRealtimeShadows = "UserQualitySettings_EnableRealtimeShadows",
		EnableRealtimeLights = "UserQualitySettings_EnableRealtimeLights",
		UseSimpleShaders = "UserQualitySettings_UseSimpleShaders",
		EnablePostEffect = "UserQualitySettings_EnablePostEffect",
		EnableVSync = "UserQualitySettings_EnableVSync",
	};

	/// <summary>
	/// The same options under the DefaultQualitySettings_ prefix, so user and default values never
	/// share a key.
	/// </summary>
	public static Quality DefaultQualitySettings = new Quality()
	{
		AALv = "DefaultQualitySettings_AALv",
		TexLv = "DefaultQualitySettings_TexLv",
		EnableRealtimeShadows = "DefaultQualitySettings_EnableRealtimeShadows",
		EnableRealtimeLights = "DefaultQualitySettings_EnableRealtimeLights",
		UseSimpleShaders = "DefaultQualitySettings_UseSimpleShaders",
		EnablePostEffect = "DefaultQualitySettings_EnablePostEffect",
		EnableVSync = "DefaultQualitySettings_EnableVSync",
	};
}
