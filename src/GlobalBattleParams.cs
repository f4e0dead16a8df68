/*
 * Holds the player's battle settings in two dictionaries: float parameters and PC key bindings.
 * Each dictionary is seeded from a config table and then overridden by values saved in PlayerPrefs
 * as URL-escaped exported config text. The constructor registers the instance in the static
 * singleton and runs Init, which loads key bindings first, then the float parameters, then applies
 * the frame-rate choice. Callers read and change values through the Get and Set methods, and
 * key-binding changes stay in memory until savePcKeyToPlayerPrefs writes them back. PcKeyToText
 * and ToPcKey convert between stored KeyCode names and the short labels shown to the player.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GlobalBattleParams
{
	public delegate void NotifyParamChange(string paramName, float newValue);
	/// <summary>
	/// Raised by SetBattleParam only after a value inside 0 to 1 is stored; KEY_MIC_SPEED,
	/// KEY_ACCELTOR and KEY_MIC_XISHU are stored without raising it.
	/// </summary>
	public event NotifyParamChange NotifyEvent;

	/// <summary>
	/// Set by the constructor; a second construction logs an error but still replaces the stored
	/// instance.
	/// </summary>
	public static GlobalBattleParams singleton;

	const string LOCAL_KEY = "user_set_battle_params";
	const string LOCAL_KEY_FOR_PC = "user_set_battle_pc_params";  //PC镜头灵敏度等配置保存在本地KEY

	public const string KEY_SENSITY = "Sensity";
	public const string KEY_AIM = "AimSensity";
	public const string KEY_AIMACC = "AimAccTimes";
	public const string KEY_MUSIC = "Music";
	public const string KEY_SOUND = "Sound";
	public const string KEY_FIGHT_SOUND = "FightSound";
	public const string KEY_FOV = "Fov";
	public const string KEY_FIRE = "Fire";
	public const string KEY_SQUAT = "Squat";
	public const string KEY_JUMP = "Jump";
	public const string KEY_GRENADE = "Grenade";
	public const string KEY_LIGHTGRENADE = "LightGrenade";
	public const string KEY_WEAPON_SWITCH = "WeaponSwitch";
	public const string KEY_BATTLEAUTOAUDIO = "BattleAutoAudio";
	public const string KEY_MIC_SPEED = "MicSpeed";
	public const string KEY_ACCELTOR = "Acceltor";
	public const string KEY_MIC_XISHU = "MicXishu";
	public const string KEY_YC = "Yanchi";
	public const string KEY_SD = "Sudu";
	public const string KEY_JSD = "Jiasudu";
	public const string KEY_AUTO_FIRE = "AutoFire";
	public const string KEY_BECOME_HERO = "BecomeHero";
	public const string KEY_HOLD_HAND = "HoldHand";
	public const string KEY_CHANGE_MATRIX = "ChangeMatrix"; //死亡后切换集火目标
	public const string KEY_CROSS_TYPE = "CrossType";//准心样式
	public const string KEY_JOYSTICK_TYPE = "JoystickType";
	public const string KEY_JOYSTICK_MOVE_TYPE = "JoystickMoveType";
	public const string KEY_HEAVYKNIFE = "HeavyKnife";
	public const string KEY_AUTOAIM = "AutoAim";
	public const string KEY_FIGHT_DIRECTION = "FightDirection";
	public const string KEY_HIGHPERFORMANCE = "HighPerformance";
	/// <summary>
	/// Applied by SetDefaultHighPerformance before any saved settings are read; with 0 the starting
	/// frame rate is 40.
	/// </summary>
	private const float highPerformanceParamDefaultValue = 0f;
	/// <summary>
	/// Index 1 (60) is used when the HighPerformance parameter is above 0 and index 0 (40)
	/// otherwise, so a stored 1 gives 60 while 0 or a negative value gives 40.
	/// </summary>
	private static readonly int[] HighPerformanceFrameRate = new int[] { 40, 60 };

	/// <summary>
	/// Seeded from the config table plus HighPerformance; saved values only override keys already
	/// seeded here.
	/// </summary>
	Dictionary<string, float> m_dicBattleParams;
	Dictionary<string, string> m_dicKeyForPcParams;   //PC镜头灵敏度等配置dic

	public GlobalBattleParams()
	{
		if (singleton != null)
		{
			Logger.Error("GlobalBattleParams is a singleton,but instance multi");
		}
		singleton = this;
		Init();
	}

	void Init()
	{
		// Key bindings load first because the early returns below, on an empty or unreadable saved
		// string, would otherwise skip them.
		InitPcKeyParams(); //初始化电脑 用户设置的灵敏度，键位等配置
		m_dicBattleParams = new Dictionary<string, float>();
		ConfigBattleParamSetting cfg = ConfigManager.GetConfig<ConfigBattleParamSetting>();
		foreach (var line in cfg.m_dataArr)
		{
			m_dicBattleParams[line.Key] = line.value;
		}
		// Added after the config loop so that a saved HighPerformance value has a seeded key to
		// override, and so that 0 holds when nothing is saved.
		m_dicBattleParams[KEY_HIGHPERFORMANCE] = highPerformanceParamDefaultValue;
		// Sets the frame rate to the default now, because the early returns below skip
		// SetHighPerformance when no usable saved settings exist.
		SetDefaultHighPerformance();

		ConfigBattleParamSetting cfgUser = ScriptableObject.CreateInstance<ConfigBattleParamSetting>();
		{ //读取用户缓存
			string v = PlayerPrefs.GetString(LOCAL_KEY, "");
			// An empty string means nothing was saved, so the config defaults stay.
			if (v == "")
				return;
			try
			{
				cfgUser.Load(WWW.UnEscapeURL(v));
			}
			catch
			{
				// A saved string that fails to load is deleted, so later starts fall back to
				// config defaults instead of failing on the same text again.
				PlayerPrefs.DeleteKey(LOCAL_KEY);
				return;
			}
			foreach (var line in cfgUser.m_dataArr)
			{
				// Saved keys that are no longer in the config table are ignored.
				if (m_dicBattleParams.ContainsKey(line.Key))
					m_dicBattleParams[line.Key] = line.value;
			}
			SetHighPerformance();
		}
	}

	//设置本次游戏过程中是否高帧率
	public void SetHighPerformance()
	{
		var fps = m_dicBattleParams[KEY_HIGHPERFORMANCE] > 0 ? HighPerformanceFrameRate[1] : HighPerformanceFrameRate[0];
		// The target frame rate is only assigned when it differs, so repeated calls with the same
		// setting change nothing.
		if (fps != Application.targetFrameRate)
		{
			Debug.Log(string.Format("设置Application.targetFrameRate: {0}", fps));
			Application.targetFrameRate = fps;
		}
	}

	//设置默认是否高帧率
	public void SetDefaultHighPerformance()
	{
		var fps = highPerformanceParamDefaultValue > 0 ? HighPerformanceFrameRate[1] : HighPerformanceFrameRate[0];
		if (fps != Application.targetFrameRate)
		{
			Debug.Log(string.Format("设置默认Application.targetFrameRate: {0}", fps));
			Application.targetFrameRate = fps;
		}
	}

	/// <summary>
	/// Uses the same seed-then-override scheme as Init, for string key bindings, and rebuilds the
	/// dictionary from scratch each call.
	/// </summary>
	void InitPcKeyParams()  //初始化电脑按键配置
	{
		m_dicKeyForPcParams = new Dictionary<string, string>();
		ConfigBattlePcKeySetting cfg = ConfigManager.GetConfig<ConfigBattlePcKeySetting>();
		foreach (var line in cfg.m_dataArr)
		{
			m_dicKeyForPcParams[line.Key] = line.Value;
		}
		ConfigBattlePcKeySetting configUser = ScriptableObject.CreateInstance<ConfigBattlePcKeySetting>();
		{ //读取用户缓存
			string v = PlayerPrefs.GetString(LOCAL_KEY_FOR_PC, "");
			if (v == "")
				return;
			try
			{
				configUser.Load(WWW.UnEscapeURL(v));
			}
			catch
			{
				PlayerPrefs.DeleteKey(LOCAL_KEY_FOR_PC);
				return;
			}
			foreach (var line in configUser.m_dataArr)
			{
				if (m_dicKeyForPcParams.ContainsKey(line.Key))
					m_dicKeyForPcParams[line.Key] = line.Value;
			}
		}
	}
	public void resetPcKeyParam() //重新读取按键配置
	{
		// Discards unsaved savePcKeyValue edits by reloading the config and the PlayerPrefs copy.
		InitPcKeyParams();
	}
	public void savePcKeyValue(string key, string value) //设置某个键位配置
	{
		// Unknown keys are ignored, and the change lives only in memory until
		// savePcKeyToPlayerPrefs runs.
		if (m_dicKeyForPcParams.ContainsKey(key))
		{
			m_dicKeyForPcParams[key] = value;
		}
	}
	public ConfigBattlePcKeySettingLine[] SavePCArray() //将按键配置转化为PC设置格式 转化为数组
	{
		List<ConfigBattlePcKeySettingLine> list = new List<ConfigBattlePcKeySettingLine>();
		// Lines come out in dictionary enumeration order, one per binding.
		foreach (var item in m_dicKeyForPcParams)
		{
			ConfigBattlePcKeySettingLine battleParamSettingLine = new ConfigBattlePcKeySettingLine();
			battleParamSettingLine.Key = item.Key;
			battleParamSettingLine.Value = item.Value;
			list.Add(battleParamSettingLine);
		}
		return list.ToArray();
	}

	public void savePcKeyToPlayerPrefs() //保存至本地
	{
		ConfigBattlePcKeySetting config = ConfigManager.GetConfig<ConfigBattlePcKeySetting>();
		ConfigBattlePcKeySetting cfgUser = ScriptableObject.CreateInstance<ConfigBattlePcKeySetting>();
		// Starts from the config asset and replaces its lines with the current bindings before
		// export, so the saved text has the format InitPcKeyParams reads back through Load.
		cfgUser.Load(config);
		cfgUser.m_dataArr = SavePCArray();

		string v = cfgUser.Export();
		// Escaped here and unescaped with UnEscapeURL in InitPcKeyParams.
		PlayerPrefs.SetString(LOCAL_KEY_FOR_PC, WWW.EscapeURL(v));
	}

	public string GetPcKeyParam(string key)
	{
		// Unknown keys give an empty string, which PcKeyToText passes through unchanged.
		string result = "";
		if (m_dicKeyForPcParams.ContainsKey(key))
		{
			result = m_dicKeyForPcParams[key];
		}
		return result;
	}

	public string GetPcKeyTextByKey(string key)
	{
		string result = GetPcKeyParam(key);
		return PcKeyToText(result);
	}

	public bool IsPcKeyAutoDefine(string key)
	{
		bool result = false;
		// Returns true only when the current binding equals the config table's value for the key;
		// a key absent from the config gives false.
		ConfigBattlePcKeySettingLine line = ConfigManager.GetConfig<ConfigBattlePcKeySetting>().GetLine(key);
		if (line == null)
			return result;
		string value = GetPcKeyParam(key);
		result = line.Value == value;
		return result;
	}


	public string PcKeyToText(string keyCode) //当前键位字典获取到的字符需要显示
	{
		string result = keyCode;
		if (keyCode == "")
		{
			return result;
		}
		// Digit keys are stored as KeyCode names such as "Alpha3"; dropping the first five
		// characters shows "3".
		if (keyCode.IndexOf("Alpha") != -1)
		{
			result = keyCode.Substring(5);        //去掉“Alpha”
		}
		else if (result.Length == 1)
		{
			// Example: a stored "q" is shown as "Q".
			result = keyCode.ToUpper();
		}
		else
		{
			// Any other value must be a KeyCode name, or Enum.Parse throws; names not listed in
			// the switch, such as "Space", are shown as stored.
			KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), keyCode);
			switch (k)
			{
				case KeyCode.Minus://'-' :45
					result = "-";
					break;
				// Plus/Equals are shown as "=" and LeftParen/RightParen/LeftBracket/RightBracket as
				// brackets; ToPcKey maps them back to Equals and the Bracket codes, so both switches must change together.
				case KeyCode.Plus://'+'  43
					result = "=";
					break;
				case KeyCode.Equals://'='  61
					result = "=";
					break;
				case KeyCode.Backslash://'\\' 92
					result = "\\";
					break;
				case KeyCode.LeftParen://'['  40
					result = "[";
					break;
				case KeyCode.RightParen://']'  41
					result = "]";
					break;
				case KeyCode.LeftBracket://'['  91
					result = "[";
					break;
				case KeyCode.RightBracket://']'  93
					result = "]";
					break;
				case KeyCode.Semicolon://';'  59
					result = ";";
					break;
				case KeyCode.Quote://'\''  39
					result = "'";
					break;
				case KeyCode.Comma://','  44
					result = ",";
					break;
				case KeyCode.Period://'.'   46
					result = ".";
					break;
				case KeyCode.Slash://'/'  47
					result = "/";
					break;
				case KeyCode.Mouse2://'MouseWheel'   325
					result = "Mouse Wheel";
					break;
				case KeyCode.BackQuote://'`'  96
					result = "`";
					break;
			}
		}
		return result;
	}

	public string ToPcKey(string key)//注册用来return 的给外面的是字符串 需要判断
	{
		string result = key;
		// Only one-character labels are converted; longer strings such as "Space" are returned as
		// given.
		if (result.Length == 1)
		{
			int number;
			if (int.TryParse(result, out number))  //属于数字加上Alpha开头
			{
				// Example: "3" becomes "Alpha3", the reverse of PcKeyToText.
				result = "Alpha" + result;
			}
			else  //不属于数字 下面switch
			{
				switch (result)
				{
					case "-"://'-' :45
						result = KeyCode.Minus.ToString();
						break;
					case "="://'='  61
						result = KeyCode.Equals.ToString();
						break;
					case "\\"://'\\' 92
						result = KeyCode.Backslash.ToString();
						break;
					case "["://'['  91
						result = KeyCode.LeftBracket.ToString();
						break;
					case "]"://']'  93
						result = KeyCode.RightBracket.ToString();
						break;
					case ";"://';'  59
						result = KeyCode.Semicolon.ToString();
						break;
					case "'"://'\''  39
						result = KeyCode.Quote.ToString();
						break;
					case ","://','  44
						result = KeyCode.Comma.ToString();
						break;
					case "."://'.'   46
						result = KeyCode.Period.ToString();
						break;
					case "/"://'/'  47
						result = KeyCode.Slash.ToString();
						break;
					case "`"://'`'  96
						result = KeyCode.BackQuote.ToString();
						break;
					default://其他转为大写
						// Example: "q" becomes "Q".
						result = result.ToUpper();
						break;
				}
			}
		}
		return result;
	}

	public float GetBattleParam(string key)
	{
		if (m_dicBattleParams.ContainsKey(key))
			return m_dicBattleParams[key];
		return 0;
	}

	public void SetBattleParam(string key, float newValue)
	{
		// These three keys skip the 0 to 1 range check and NotifyEvent, so any value, such as 5,
		// is stored.
		if(key == KEY_MIC_SPEED || key == KEY_ACCELTOR || key == KEY_MIC_XISHU)
		{
			m_dicBattleParams[key] = newValue;
			return;
		}
		// Other values outside 0 to 1 are dropped silently, so 1.2 leaves the old value in place;
		// a key not yet present is added by the assignment below.
		if (newValue < 0 || newValue > 1)
			return;
		// Storing HighPerformance here does not change the frame rate until SetHighPerformance is
		// called.
		m_dicBattleParams[key] = newValue;

		if (NotifyEvent != null)
			NotifyEvent(key, newValue);
	}

	public ConfigBattleParamSettingLine[] SaveArray()
	{
		List<ConfigBattleParamSettingLine> list = new List<ConfigBattleParamSettingLine>();
		// Includes every float parameter in the dictionary, among them HighPerformance and any key
		// added by SetBattleParam.
		foreach (var item in m_dicBattleParams)
		{
			ConfigBattleParamSettingLine battleParamSettingLine = new ConfigBattleParamSettingLine();
			battleParamSettingLine.Key = item.Key;
			battleParamSettingLine.value = item.Value;
			list.Add(battleParamSettingLine);
		}
		return list.ToArray();
	}
}
