using UnityEngine;

/// <summary>
/// Battle effect settings: the layers effects and water use, and switches for hit and material
/// effects (EnableEffectPreview, when above 0, is the show delay used for every bullet effect).
/// </summary>
public partial class SGameSetting
{
	public static int LAYER_VALUE_LIGHT { get { return LayerMask.NameToLayer("Light"); } }

	public static int LAYER_VALUE_REFRACT { get { return LayerMask.NameToLayer("Refract"); } }

	public static int LAYER_MASK_WATER { get { return LayerMask.GetMask("Water"); } }

	/// <summary>Heroes whose friendly models show the skin banding (ConfigMisc "skin_banding_race", ids separated by commas).</summary>
	public static int[] skinBandingRaceArr
	{
		get
		{
			string value = ConfigMisc.GetValue("skin_banding_race");
			return string.IsNullOrEmpty(value) ? new int[0] : System.Array.ConvertAll(value.Split(','), int.Parse);
		}
	}

	public static bool EnableMaterialEffect = true;

	public static bool EnableHitEffect = true;

	public static float EnableEffectPreview = 0f;
}
