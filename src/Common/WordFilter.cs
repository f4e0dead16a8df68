/*
 * Keeps two filters for player text. A word list loaded from the Text/WordFilter resource lets
 * ReplaceWord mask words, and a set of regex patterns lets IsViolation flag text. Init starts both
 * loads. The patterns come from a file URL in the data folder, from a URL in the misc config, or
 * from a copy cached in PlayerPrefs together with its load time and the config value
 * jason_regex_data. A jason_regex_data value of 0 turns regex checking off.
 */
using UnityEngine;
namespace Common {
	internal static class WordFilter {
		private const string jason_last_load_time = "jason_last_load_time";
		private const string jason_regex_string = "jason_regex_string";
		private const string jason_regex_config_sign = "jason_regex_config_sign";
		private static string[] word_filter = null;
		private static string[] regex_str = null;
		private static string url_str = "file://" + Application.dataPath + "/auto_reg.json";
		private static System.Text.RegularExpressions.Regex[] match_attrs;
		private static string[] str_rep_arr;
		private static System.Action<string[]> text_load_callback;
		
		public static void Init() {
			// The delegate is created once and cached in text_load_callback, so repeated Init
			// calls pass the same instance.
			ResourceManager.LoadTextLine("Text/WordFilter", text_load_callback ?? (text_load_callback = set_filter));
			ResourceManager.LoadWebData(url_str, delegate(string s) {
				save_remote_regex_str(s);
			});
			// Both this call and the file load can set regex_str. Whichever call to
			// handle_regex_str runs last decides the patterns.
			load_local_regex_str();
			match_attrs = new System.Text.RegularExpressions.Regex[] {
				new System.Text.RegularExpressions.Regex("<color=.*?>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline),
				new System.Text.RegularExpressions.Regex("<size=.*?>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline)
			};
			str_rep_arr = new string[] {
				"</color>",
				"</size>",
				"<i>",
				"</i>",
				"<b>",
				"</b>"
			};
		}/*INIT()*/
		
		private static void load_remote_regex_str() {
			ConfigMiscLine line = ConfigManager.GetConfig<ConfigMisc>().GetLine("jason_regex_data_url");
			if (line != null) {
				// Builds url?v=<config value>s<current timestamp>, or url?v=<timestamp> when
				// jason_regex_data is missing. The timestamp makes each request URL distinct.
				string str = line.ValueStr + "?v=";
				line = ConfigManager.GetConfig<ConfigMisc>().GetLine("jason_regex_data");
				if (line != null) {
					str += line.ValueInt + "s";
				}
				str += TimeUtil.GetNowTimeStamp();
				ResourceManager.LoadWebData(str, delegate(string s) {
					save_remote_regex_str(s);
				});
			}
		}/*LOAD_REMOTE_REGEX_STR()*/
		private static void load_local_regex_str() {
			ConfigMiscLine line = ConfigManager.GetConfig<ConfigMisc>().GetLine("jason_regex_data");
			if (line != null && line.ValueInt == 0)
				return;
			if (PlayerPrefs.HasKey(jason_last_load_time)) {
				int last_time = PlayerPrefs.GetInt(jason_last_load_time, -1);
				if (last_time != -1) {
					System.DateTime lastTime = TimeUtil.GetTime(last_time);
					System.DateTime nowTime = TimeUtil.GetNowTime();
					// The cache is used only on the calendar day it was saved. Any difference in
					// day, month or year triggers a refetch.
					if (lastTime.Day != nowTime.Day || lastTime.Year != nowTime.Year
							|| lastTime.Month != nowTime.Month) {
						load_remote_regex_str();
						return;
					}
					//检测配置表是否有变动
					if (PlayerPrefs.HasKey(jason_regex_config_sign)) {
						// A changed jason_regex_data value also invalidates the cache and triggers
						// a refetch.
						if (line != null && line.ValueInt != PlayerPrefs.GetInt(jason_regex_config_sign, -1)) {
							load_remote_regex_str();
							return;
						}
					} else {
						load_remote_regex_str();
						return;
					}
					
					if (PlayerPrefs.HasKey(jason_regex_string)) {
						string rStr = PlayerPrefs.GetString(jason_regex_string, "");
						if (rStr == "") {
							load_remote_regex_str();
							return;
						}
						handle_regex_str(WWW.UnEscapeURL(rStr));
					} else {
						load_remote_regex_str();
					}
				} else {
					load_remote_regex_str();
				}
			} else {
				load_remote_regex_str();
			}
		}/*LOAD_LOCAL_REGEX_STR()*/
		
		private static void save_remote_regex_str(string str) {
			// Stores the load time, the escaped text and the current config value, which
			// load_local_regex_str compares on the next start. It then parses the text.
			PlayerPrefs.SetInt(jason_last_load_time, TimeUtil.GetNowTimeStamp());
			PlayerPrefs.SetString(jason_regex_string, WWW.EscapeURL(str));
			ConfigMiscLine line = ConfigManager.GetConfig<ConfigMisc>().GetLine("jason_regex_data");
			if (line != null) {
				PlayerPrefs.SetInt(jason_regex_config_sign, line.ValueInt);
			}
			PlayerPrefs.Save();
			handle_regex_str(str);
		}/*SAVE_REMOTE_REGEX_STR()*/
		
		private static void handle_regex_str(string str) {
			if (string.IsNullOrEmpty(str))
				return;
			string tmp_str = str.Replace("\r\n", "");
			tmp_str = tmp_str.Replace("[{\"reg", "{\"reg");
			// Parses JSON-like text by string splitting. For example, [{"reg":"abc"},{"reg":"d"}],
			// splits into abc"}, and d"}]. Their suffixes are then removed, giving abc and d. Null
			// or empty input keeps the previous patterns.
			string[] tmp_arr = tmp_str.Split(new string[] {"{\"reg\":\""}, System.StringSplitOptions.RemoveEmptyEntries);
			int len = tmp_arr.Length;
			regex_str = new string[len];
			for (int i = 0; i < len; ++i) {
				if (i == (len - 1)) {
					regex_str[i] = tmp_arr[i].Replace("\"}],", "");
				} else {
					regex_str[i] = tmp_arr[i].Replace("\"},", "");
				}
				// Each \/u sequence is removed first, then each remaining \/.
				regex_str[i] = regex_str[i].Replace("\\/u", "");
				regex_str[i] = regex_str[i].Replace("\\/", "");
			}
		}/*HANDLE_REGEX_STR()*/
		
		public static bool IsViolation(string str) {
			bool result = false;
			if (string.IsNullOrEmpty(str))
				return result;
			ConfigMiscLine line = ConfigManager.GetConfig<ConfigMisc>().GetLine("jason_regex_data");
			if (line == null)
				return result;
			if (line.ValueInt == 0)
				return result;
			if (regex_str == null)
				return result;
				
			System.Text.RegularExpressions.Regex r;
			foreach (string pattern in regex_str) {
				// Each pattern is compiled again on every call, and the first match returns true.
				r = new System.Text.RegularExpressions.Regex(pattern);
				if (r.IsMatch(str)) {
					result = true;
					break;
				}
			}
			
			return result;
		}/*IS_VIOLATION(str)*/
		
		public static string ReplaceWord(string str) {
			if (word_filter == null) {
				return str;
			}
			// Only the first occurrence of each listed tag is removed, because IndexOf and Remove
			// run once per tag.
			for (int i = 0; i < str_rep_arr.Length; ++i) {
				int index = str.IndexOf(str_rep_arr[i], System.StringComparison.OrdinalIgnoreCase);
				if (index != -1) {
					str = str.Remove(index, str_rep_arr[i].Length);
				}
			}
			for (int i = 0; i < match_attrs.Length; ++i) {
				// Removes every opening color or size tag, ignoring case and matching lazily up to
				// the first >.
				str = match_attrs[i].Replace(str, "");
			}
			if (str.IndexOf("<color>") != -1) {
				str = str.Replace("<color>", "");
			}
			// Each listed word is matched case-sensitively and replaced by a single *, whatever
			// its length. With bad in the list, "a bad day" becomes "a * day".
			for (int i = 0; i < word_filter.Length; ++i) {
				if (str.IndexOf(word_filter[i]) != -1) {
					str = str.Replace(word_filter[i], "*");
				}
			}
			return str;
		}
		
		public static void Destroy() {
			// After this, ReplaceWord returns its input unchanged; the regex patterns stay loaded.
			word_filter = null;
		}
		
		private static void set_filter(string[] arr) {
			word_filter = arr;
		}
	}
}
