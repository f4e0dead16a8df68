/*
 * Loads typed configuration tables once through ConfigManager into static fields, so other code
 * can read them without further lookups. It also overrides the game setting's mouse sensitivity
 * with a saved player preference. Init must run before the other two methods, because both read
 * fields that only Init assigns.
 */
using UnityEngine;
public class SGlobalConfig
{
	public static ConfigSGameSettingLine gameSetting;
	public static ConfigHero hero;
	public static ConfigWeapon weapon;
	public static ConfigBullet bullet;
	public static ConfigSpread spread;
	public static ConfigSSkill skill;
	public static ConfigMotionLine motionLine;
	public static ConfigMotionParabola motionParabola;
	public static ConfigCameraShake camerShake;
	public static ConfigCameraTween cameraTween;
	public static void Init()
	{
		// Only row 0 of the game-setting table is kept.
		SGlobalConfig.gameSetting = ConfigManager.GetConfig<ConfigSGameSetting>().m_dataArr[0];
		if (PlayerPrefs.HasKey("MouseSensitivity"))
		{
			// One stored value sets both X and Y, so the axes end up equal when the key exists;
			// otherwise the table defaults stay.
			SGlobalConfig.gameSetting.DefaultMouseSensitivityX = PlayerPrefs.GetFloat("MouseSensitivity");
			SGlobalConfig.gameSetting.DefaultMouseSensitivityY = PlayerPrefs.GetFloat("MouseSensitivity");
		}
		SGlobalConfig.hero = ConfigManager.GetConfig<ConfigHero>();
		SGlobalConfig.weapon = ConfigManager.GetConfig<ConfigWeapon>();
		SGlobalConfig.bullet = ConfigManager.GetConfig<ConfigBullet>();
		SGlobalConfig.spread = ConfigManager.GetConfig<ConfigSpread>();
		SGlobalConfig.motionLine = ConfigManager.GetConfig<ConfigMotionLine>();
		SGlobalConfig.motionParabola = ConfigManager.GetConfig<ConfigMotionParabola>();
		SGlobalConfig.skill = ConfigManager.GetConfig<ConfigSSkill>();
		SGlobalConfig.camerShake = ConfigManager.GetConfig<ConfigCameraShake>();
		SGlobalConfig.cameraTween = ConfigManager.GetConfig<ConfigCameraTween>();
	}
	/// <summary>
	/// Re-applies the saved sensitivity after it changes, and needs gameSetting already set by
	/// Init.
	/// </summary>
	public static void RefreshMouseSty()
	{
		if (PlayerPrefs.HasKey("MouseSensitivity"))
		{
			SGlobalConfig.gameSetting.DefaultMouseSensitivityX = PlayerPrefs.GetFloat("MouseSensitivity");
			SGlobalConfig.gameSetting.DefaultMouseSensitivityY = PlayerPrefs.GetFloat("MouseSensitivity");
		}
	}
	public static ConfigWeaponLine GetHeroWeaponCfg(int heroId, int weaponId)
	{
		// Linear scan that returns the first row matching both IDs, so later duplicates are never
		// reached; with no match it returns null, which callers must handle.
		for (int i = 0; i < SGlobalConfig.weapon.m_dataArr.Length; i++)
		{
			ConfigWeaponLine configWeaponLine = SGlobalConfig.weapon.m_dataArr[i];
			if (configWeaponLine.HeroID == heroId && configWeaponLine.ID == weaponId)
			{
				return configWeaponLine;
			}
		}
		return null;
	}
}
