/*
 * Loads game assets from Unity's Resources folder or from asset bundles, caching each requested
 * entry by path in s_DicResources and answering through callbacks. A bundle load first queues its
 * dependencies, taken from a table read at Init, as a multi-load; Update pumps that queue one
 * entry at a time, and the bundle itself is read only when its batch completes. Update also runs
 * deferred instantiations and timed work such as the FileList rewrite and the batched CRC report.
 * Download helpers compare local and shipped bundle copies with server CRC tables, fetch what
 * differs with retries, and save verified bytes. Init must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using UnityEngine;

/// <summary>
/// 资源加载管理类
/// </summary>
public static class ResourceManager
{
	/// <summary>
	/// Chooses the path taken in Load, LoadScene, LoadSprite and LoadMaterial; Init sets it to
	/// Resources and then to AssetBundle, so after Init it is AssetBundle unless changed from
	/// outside.
	/// </summary>
	public static ELoadMode m_loadMode = ELoadMode.Resources;
	/// <summary>
	/// Host that starts the file, memory and download coroutines; it is null until Init runs, so a
	/// load started before Init throws when it tries to start a coroutine.
	/// </summary>
	static MonoBehaviour monoDriver;
	
	/// <summary>
	/// Every requested resource keyed by its path; Load adds an entry on first request, while the
	/// Clear overloads and clear-after-load remove entries.
	/// </summary>
	private static Dictionary<string, ResourceItem> s_DicResources = new Dictionary<string, ResourceItem>();
	/// <summary>
	/// Keys are bundle file names ending in ".assetbundle"; DownloadAsset, GetAssetsSize and
	/// SaveABToLoaclFile compare computed file CRC strings against these values.
	/// </summary>
	private static Dictionary<string, string> s_DicVersionDictionary;// 服务器版本号
	private static Dictionary<string, string> s_DicOutsideDictionary;// 外网资源
	private static Dictionary<string, string> s_DicFileSizeDictionary;// 服务器资源大小
	private static Dictionary<string, string> s_DicLocalVersionDictionary;// 本地资源版本号
	/// <summary>
	/// Materials built by LoadAtlasAlphaMaterial, keyed by shader name, atlas and index.
	/// </summary>
	private static Dictionary<string, Material> s_atlasSpriteMat;
	/// <summary>
	/// One progress record per download key; a later DownloadAsset call with the same key replaces
	/// the earlier record.
	/// </summary>
	private static Dictionary<string, DownloadAssetsInfo> downloadProgressDic;

	/// <summary>
	/// Bundle path mapped to its direct dependencies, filled from the Depend text during Init;
	/// GetAllDependResources walks it transitively.
	/// </summary>
	private static Dictionary<string, string[]> DependDictionary = new Dictionary<string, string[]>();
	private static string updateUrl;
	public static bool showlog = false;
	// URL of the shipped files (the bundled serverlist.txt is read from here).
	public static string serverRootPath { get { return PathUtils.HeadReadPath; } }
	
	/// <summary>
	/// Pairs an asset with the callback that receives its instance, so the Instantiate call can be
	/// deferred to Update.
	/// </summary>
	private class InstanceItem
	{
		public UnityEngine.Object obj;
		public Action<GameObject> callback;
	}

	/// <summary>
	/// Deferred instantiations; Update takes one entry per call, in the order they were queued.
	/// </summary>
	private static readonly Queue<InstanceItem> instanceQueue = new Queue<InstanceItem>();
	/// <summary>
	/// Multi-loads waiting to run; Update works only on the head entry, so batches complete
	/// strictly in the order they were queued.
	/// </summary>
	private static Queue<MultiLoadItem> s_loadingQueue = new Queue<MultiLoadItem>();


	public static void Init(MonoBehaviour monoDriver, Action callBack)
	{
		ResourceManager.monoDriver = monoDriver;
		m_loadMode = ELoadMode.Resources;
		
		// Each table is taken from Global.Dic only when its key exists, and the as casts leave a
		// field null if the stored value has another type; GetAssetsSize and CheckOutsideAssetsCrc
		// treat a null table as nothing to check.
		if (Global.Dic.ContainsKey("ServerVersionDic"))
		{
			s_DicVersionDictionary = Global.Dic["ServerVersionDic"] as Dictionary<string, string>;
		}
		if (Global.Dic.ContainsKey("OutsideDic"))
		{
			s_DicOutsideDictionary = Global.Dic["OutsideDic"] as Dictionary<string, string>;
		}
		if (Global.Dic.ContainsKey("ServerFileSizeDic"))
		{
			s_DicFileSizeDictionary = Global.Dic["ServerFileSizeDic"] as Dictionary<string, string>;
		}

		if (Global.Dic.ContainsKey("LocalVersionDic"))
		{
			s_DicLocalVersionDictionary = Global.Dic["LocalVersionDic"] as Dictionary<string, string>;
		}
		if (Global.Dic.ContainsKey("UpdateUrl"))
		{
			updateUrl = Global.Dic["UpdateUrl"] as string;
		}
		
		// Both collections are created anew on each Init, so materials and progress records from
		// an earlier Init are dropped.
		s_atlasSpriteMat = new Dictionary<string, Material>();
		downloadProgressDic = new Dictionary<string, DownloadAssetsInfo>();
		
		m_loadMode = ELoadMode.AssetBundle;
		if (m_loadMode == ELoadMode.AssetBundle)
		{
			// Bundle mode needs the dependency table before any load, so Init's callBack is held
			// back until the Depend text has been parsed.
			LoadTextLine("Depend", (string[] lines) =>
				{
					for (int i = 0; i < lines.Length; i++)
					{
						// Each line has the form key:dep1|dep2, so
						// "UI/Main:Atlas/Common|Font/Normal" gives key "UI/Main" with two
						// dependencies; a line without a colon throws at tmp[1] and a repeated key
						// throws in Add, in both cases before callBack runs.
						var tmp = lines[i].Split(':');
						var depends = tmp[1].Split('|');
						DependDictionary.Add(tmp[0], depends);
					}
					callBack();
				});
		}
		else
		{
			callBack();
		}
	}

	public static void AddResourceItems(params ResourceItem[] items)
	{
		if (items == null)
		{
			return;
		}

		// A null array is ignored; when a path is already cached the existing item is kept and the
		// new one is dropped.
		for (int i = 0; i < items.Length; ++i)
		{
			if (!s_DicResources.ContainsKey(items[i].Path))
			{
				s_DicResources.Add(items[i].Path, items[i]);
			}
		}
	}

	[Obsolete("Not available yet", true)]
	static UnityEngine.Object Load(string path)
	{
		if (!s_DicResources.ContainsKey(path))
			s_DicResources.Add(path, new ResourceItem(path, false));
		ResourceItem res = s_DicResources[path];
		return res.MainAsset;
	}

	#region 缓存图

	/// <summary>
	/// 将服务器资源缓存到本地
	/// </summary>
	/// <param name="url"></param>
	/// <param name="callback"></param>
	public static void LoadCacheSprite(string url, Action<Sprite> callback)
	{
		// The cached or downloaded bytes become a sprite pivoted at its centre; when the download
		// fails, callback is not called at all.
		GetCacheFileViaWWW(url, (byte[] data) =>
		{
			// The 1x1 size is only a starting value; LoadImage resizes the texture to the decoded
			// image.
			Texture2D t2d = new Texture2D(1, 1, TextureFormat.ARGB32, false);
			t2d.LoadImage(data);
			Sprite s2d = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), 0.5f * Vector2.one);
			callback(s2d);
		});
	}

	public static void GetCacheFileViaWWW(string url, Action<byte[]> callback)
	{
		// Reading uses cacheFolderPath without creating it; a null path, for a name that resolves
		// outside the folder, skips the cache and goes to the server.
		string filePath = GetCacheFilePath(cacheFolderPath, url);
		if (filePath != null && File.Exists(filePath))
		{
			callback(File.ReadAllBytes(filePath));
		}
		else
		{
			// The download runs on Driver.singleton rather than monoDriver, and a successful
			// result is written to the cache before callback receives it.
			Driver.singleton.StartCoroutine(GetFileFromServer(url, callback));
		}
	}

	public static string GetCacheFileName(string url)
	{
		// Three rules are tried in turn; first the regex takes the text after the first underscore
		// up to a dot and letters, so "icon_hero.png" at the end of a URL gives "hero.png".
		Match m = CacheSpriteNameRegex.Match(url);
		if (m.Success)
		{
			return m.Groups[1].Value;
		}
		// Next, the text between the last underscore and the last tilde: "p_abc~2" gives "abc";
		// with no underscore i0 is -1 and the slice starts at index 0.
		int i0 = url.LastIndexOf('_');
		int i1 = url.LastIndexOf('~');
		if (i0 + 1 < i1)
		{
			return url.Substring(i0 + 1, i1 - (i0 + 1));
		}
		// Last, the final non-empty segment between slashes, so a URL ending in "/a/b.jpg" gives
		// "b.jpg".
		string[] spArr = url.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
		return spArr[spArr.Length - 1];
	}

	private static IEnumerator GetFileFromServer(string url, Action<byte[]> callback, bool needCache = true)
	{
		// yield return on the request already waits for it to finish; on error nothing is cached
		// and callback is skipped, but the request is still disposed.
		WWW www = new WWW(url);
		yield return www;
		while (!www.isDone)
		{
			yield return null;
		}
		if (string.IsNullOrEmpty(www.error))
		{
			if (needCache)
			{
				CacheFileToLocal(url, www.bytes);
			}
			callback(www.bytes);
		}
		www.Dispose();
	}

	private static void CacheFileToLocal(string url, byte[] fileBytes)
	{
		// ExternalCacheDir creates the cache folder when missing, so the write does not fail on an
		// absent folder.
		string filePath = GetCacheFilePath(ExternalCacheDir, url);
		if (filePath == null)
		{
			return;
		}
		File.WriteAllBytes(filePath, fileBytes);
	}

	private static string GetCacheFilePath(string folder, string url)
	{
		try
		{
			// The folder is made absolute and given a trailing separator so the prefix test below
			// only accepts files inside it, not a sibling folder such as cache2 that shares the
			// text prefix.
			string baseDir = Path.GetFullPath(folder);
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
			{
				baseDir += Path.DirectorySeparatorChar;
			}
			// A cache name with ".." segments is resolved by GetFullPath first; if the result
			// leaves baseDir, null is returned and both callers skip the cache.
			string filePath = Path.GetFullPath(Path.Combine(baseDir, GetCacheFileName(url)));
			return filePath.StartsWith(baseDir, StringComparison.Ordinal) ? filePath : null;
		}
		catch (ArgumentException)
		{
			// Invalid path characters in the name make Combine or GetFullPath throw
			// ArgumentException, which also ends as null.
			return null;
		}
	}

	#endregion

	#region 加载资源

	public static string ExternalCacheDir
	{
		get
		{
			// The folder is created on first access through this property, which CacheFileToLocal
			// uses before writing.
			if (!Directory.Exists(cacheFolderPath))
			{
				Directory.CreateDirectory(cacheFolderPath);
			}

			return cacheFolderPath;
		}
	}

	/// <summary>
	/// Folder under persistentDataPath holding downloaded images, each stored under the name
	/// GetCacheFileName gives its URL.
	/// </summary>
	private static string cacheFolderPath = Application.persistentDataPath + "/cache/";

	/// <summary>
	/// Captures the shortest text after an underscore that ends in a dot and letters, that is a
	/// file name with its extension.
	/// </summary>
	private static System.Text.RegularExpressions.Regex CacheSpriteNameRegex = new System.Text.RegularExpressions.Regex("_(.*?\\.[a-zA-Z]+)");

	/// <summary>
	/// 加载text配置文件
	/// </summary>
	/// <param name="path"></param>
	/// <param name="callBack"></param>
	public static void LoadTextLine(string path, Action<string[]> callBack)
	{
		// Loaded with clearAfterLoaded set, so the entry leaves s_DicResources after loading and
		// each call reads the file afresh.
		Load(path, (ResourceItem res) =>
		{
			string[] lines = null;
			if (res != null)
			{
				if (res.MainAsset != null)
				{
					// Splits on both CR and LF and drops empty entries, so "a\r\n\r\nb" yields
					// ["a","b"]; callBack gets null when the item or its asset is missing.
					lines = res.MainAsset.ToString().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					Resources.UnloadAsset(res.MainAsset);
				}
			}
			callBack(lines);
		}, EResType.Text, false, true);
	}


	public static byte[] LoadBytes(string path)
	{
		// Works only on an entry already in s_DicResources; the bytes are read before the text
		// asset is unloaded.
		ResourceItem res = Load(path, EResType.Text);
		byte[] bytes = null;
		if (res != null)
		{
			if (res.MainAsset != null)
			{
				bytes = (res.MainAsset as TextAsset).bytes;
				Resources.UnloadAsset(res.MainAsset);
			}
		}

		return bytes;
	}

	public static void LoadBytes(string path, Action<string[]> callBack)
	{

	}

	public static void LoadText(string path, Action<string> callBack)
	{
		Load(path, (ResourceItem res) =>
		{
			// A missing item or asset yields an empty string, never null.
			callBack(res != null && res.MainAsset != null ? res.MainAsset.ToString() : "");
		}, EResType.Text, false, true);
	}

	public static string LoadText(string path)
	{
		// Requires the path to be cached already and returns the current MainAsset text or an
		// empty string.
		ResourceItem res = Load(path, EResType.Text);
		if (res.MainAsset != null)
			return res.MainAsset.ToString();
		return "";
	}

	public static void LoadBattlePrefab(string path, Action<GameObject, uint> callBack, EResType resType = EResType.Battle, bool clearDepend = false, bool needCRC = false)
	{
		Load(path, (ResourceItem res) =>
		{
			if (res == null || res.MainAsset == null)
			{
				callBack(null, 0);
				return;
			}

			// The name is captured before the deferred instantiation so the clone can be renamed
			// without the "(Clone)" suffix Unity adds.
			string name = res.MainAsset.name;
			// Instantiation waits for Update to drain instanceQueue, which spreads several prefab
			// instantiations over separate Update calls.
			InstantiateEx(res.MainAsset, (GameObject g) =>
			{
				if (g == null)
				{
					return;
				}
				// The asset is checked again because it may have been unloaded between the load
				// callback and the deferred instantiation; then callBack receives null and 0.
				if (res.MainAsset == null)
				{
					callBack(null, 0);
					if (clearDepend)
					{
						ResourceManager.ClearDepend(path);
					}
					return;
				}
				g.name = name;
				// res.CRC holds the bundle CRC only when the item was first created with needCRC,
				// since LoadResourceFromFile sets it to 0 otherwise.
				callBack(g, res.CRC);
				// Dependencies are released only after the caller has received its instance.
				if (clearDepend)
				{
					ResourceManager.ClearDepend(path);
				}
			});
		}, resType, needCRC: needCRC);
	}

	public static void LoadBattlePrefabSync(string path, Action<GameObject, uint> callBack, EResType resType = EResType.Battle, bool clearDepend = false, bool needCRC = false)
	{
		Load(path, (ResourceItem res) =>
		{
			if (res == null || res.MainAsset == null)
			{
				callBack(null, 0);
				return;
			}

			string name = res.MainAsset.name;
			// Same flow as LoadBattlePrefab, but the instance is created inside the load callback
			// without waiting for Update.
			GameObject g = UnityEngine.Object.Instantiate(res.MainAsset) as GameObject;
			if (g == null)
				return;
			if (res.MainAsset == null)
			{
				callBack(null, 0);
				if (clearDepend)
				{
					ResourceManager.ClearDepend(path);
				}
				return;
			}
			g.name = name;
			callBack(g, res.CRC);
			if (clearDepend)
			{
				ResourceManager.ClearDepend(path);
			}
		}, resType, needCRC: needCRC);
	}

	/*=============================资源生成====================================================================*/
	public static void LoadModel(string path, Action<GameObject> callBack, bool clearDepend)
	{
		Load(path, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}
			// Deferred through instanceQueue; a null MainAsset still reaches Update, which then
			// hands null to callBack.
			InstantiateEx(res.MainAsset, (g) =>
			{
				callBack(g);
				if (clearDepend)
				{
					ResourceManager.ClearDepend(path);
				}
			});
		}, EResType.Model);
	}

	public static void LoadModelRef(string path, Action<GameObject> callBack, bool clearDepend)
	{
		Load(path, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}
			// Hands back the loaded prefab itself, not an instance, so changes to it affect every
			// later instance.
			callBack(res.MainAsset as GameObject);
			if (clearDepend)
			{
				ResourceManager.ClearDepend(path);
			}
		}, EResType.Model);
	}

	public static void LoadFont(string name, Action<Font> callBack)
	{
		// Fonts sit under "Font/", so LoadFont("Normal") requests "Font/Normal".
		Load("Font/" + name, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}
			callBack(res.MainAsset as Font);
		}, EResType.Font);
	}

	public static Font LoadFont(string name = "Normal")
	{
		// The synchronous form only reads a font that is already cached.
		ResourceItem res = Load("Font/" + name, EResType.Font);
		return res.MainAsset as Font;
	}

	public static void LoadShader(string shaderName, Action<Shader> callBack, bool clearAfterLoaded = false)
	{
		// Everything up to the first slash is dropped: "Custom/Glow" loads "Shader/Glow", while a
		// name without a slash is kept whole because IndexOf returns -1 and the substring starts
		// at 0.
		Load("Shader/" + shaderName.Substring(shaderName.IndexOf("/") + 1), (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}
			Shader shader = res.MainAsset as Shader;
			callBack(shader);
		}, EResType.Shader, false, clearAfterLoaded);
	}

	public static Shader LoadShader(string shaderName)
	{
		ResourceItem res = Load("Shader/" + shaderName.Substring(shaderName.IndexOf("/") + 1), EResType.Shader);
		Shader shader = res.MainAsset as Shader;
		return shader;
	}

	public static Material LoadMaterial(string name)
	{
		// A path missing from the cache gives null.
		ResourceItem res = Load("Materials/" + name, EResType.Material);
		if (res == null)
			return null;
		Material mat = res.MainAsset as Material;
		// In Resources mode a copy is returned so callers can change it without altering the
		// shared asset; in bundle mode the loaded material itself is returned.
		if (m_loadMode == ELoadMode.Resources)
		{
			mat = UnityEngine.Object.Instantiate(mat);
		}
		return mat;
	}

	public static void LoadTexture(string name, Action<Texture2D> callBack, EResType restype = EResType.Texture)
	{
		Load("Textures/" + name, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}
			callBack(res.MainAsset as Texture2D);
		}, restype);
	}

	public static void LoadAudio(string path, Action<AudioClip> callBack)
	{
		// The last argument turns off dependency loading, so an audio bundle is read without first
		// loading its dependency list.
		Load(path, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}
			callBack(res.MainAsset as AudioClip);
		}, EResType.Audio, false, false, false);
	}

	public static void LoadUIEffect(string path, Action<GameObject> callBack, bool clearAfterLoaded = false)
	{
		Load(path, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}

			callBack(res.MainAsset as GameObject);
		}, EResType.UIEffect, false, clearAfterLoaded);
	}

	public static void LoadAnimatorController(string path, Action<RuntimeAnimatorController> callBack, bool clearAfterLoaded = false)
	{
		// Paths are relative to "Roles/AnimatorController/".
		Load("Roles/AnimatorController/" + path, (res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}

			callBack(res.MainAsset as RuntimeAnimatorController);
		}, EResType.AnimatorController, false, clearAfterLoaded);
	}

	public static void LoadAnimation(string path, Action<AnimationClip> callBack, EResType resType = EResType.Battle, bool clearAfterLoaded = false)
	{
		Load(path, (res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}

			// Accepts either a bare clip or a GameObject whose Animation component supplies its
			// default clip; anything else gives null.
			if (res.MainAsset is AnimationClip)
			{
				callBack(res.MainAsset as AnimationClip);
			}
			else
			{
				var go = res.MainAsset as GameObject;
				if (go && go.GetComponent<Animation>())
				{
					callBack(go.GetComponent<Animation>().clip);
				}
				else
				{
					callBack(null);
				}
			}
		}, resType, false, clearAfterLoaded);
	}

	public static void LoadScene(string path, Action callBack, EResType resType = EResType.Scene)
	{
		// The level name is the last path segment, so "Maps/Desert" loads the level "Desert".
		string[] paraArr = path.Split('/');
		if (m_loadMode == ELoadMode.Resources)
		{
			Driver.singleton.ExecuteAsync(Application.LoadLevelAsync(paraArr[paraArr.Length - 1]), callBack);
		}
		else if (m_loadMode == ELoadMode.AssetBundle)
		{
			// The scene bundle is loaded with saveAssetBundle set, so LoadResourceFromFile keeps
			// the bundle open instead of unloading it, and the level is then loaded by name.
			Load("Scenes/" + path, (ResourceItem res) =>
			{
				Driver.singleton.ExecuteAsync(Application.LoadLevelAsync(paraArr[paraArr.Length - 1]), callBack);
			}, resType, true, true);
		}
	}

	public static void LoadSprite(string atlas, string sprite, Action<Sprite> callBack)
	{
		// The atlas bundle is loaded and kept open, then the sprite is looked up through the
		// synchronous overload, which reads the cached entry.
		Load("Atlas/" + atlas, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}
			callBack(LoadSprite(atlas, sprite));
		}, EResType.Atlas, true);
	}

	public static Sprite LoadSprite(string atlas, string sprite)
	{
		if (string.IsNullOrEmpty(sprite))
			return null;

		string path = "Atlas/" + atlas;
		// Works only when the atlas is already cached; otherwise an error is logged and null
		// returned.
		if (s_DicResources.ContainsKey(path))
		{
			ResourceItem res = s_DicResources[path];
			res.SetType(EResType.Atlas);
			if (m_loadMode == ELoadMode.Resources)
			{
				// In Resources mode the sprite list is taken once from the SpritesHolder component
				// on the atlas prefab and stored as the item's assets.
				if (res.Assets == null)
					res.SetAssets(((GameObject)res.MainAsset).GetComponent<SpritesHolder>().Sprites);
				return res.Load(sprite, typeof(Sprite)) as Sprite;
			}
			else if (m_loadMode == ELoadMode.AssetBundle)
			{
				return res.Load(sprite, typeof(Sprite)) as Sprite;
			}
		}

		Logger.Error("【Atlas】缓存中不存在该资源：\natlas:" + atlas + " sprite:" + sprite);
		return null;
	}

    /// <summary>
    /// 获取人物一些资源图片
    /// </summary>
    /// <param name="texName"></param>
    /// <returns></returns>
    public static Texture LoadRoleTexture(string texName)
    {
        if (string.IsNullOrEmpty(texName))
            return null;
        // Only a cached entry is read; nothing is loaded here.
        string path = ("Roles/Textures/" + texName);
        if (s_DicResources.ContainsKey(path))
        {
            ResourceItem res = s_DicResources[path];
            return res.MainAsset as Texture;
        }
        return null;
    }

	/// <summary>
	/// 加载非Alpha图集材质
	/// </summary>
	/// <param name="atlas"></param>
	/// <param name="index"></param>
	/// <param name="shaderName"></param>
	/// <returns></returns>
	public static Material LoadAtlasAlphaMaterial(string atlas, string index, string shaderName)
	{
		// Returns null whenever ETC atlases are disabled.
		if (!UIHelper.IsEnableEtcAtlas())
		{
			return null;
		}

		string alphaPath = "AtlasAlpha/" + atlas + "_a";
		// Shader "UI/Etc", atlas "Main" and index "0" give the key "UI/Etc_Main_0", the alpha
		// bundle "AtlasAlpha/Main_a" and the texture name "Main_0".
		string materialKey = shaderName + "_" + atlas + "_" + index;
		if (s_atlasSpriteMat.ContainsKey(materialKey))
		{
			// A cached material whose alpha texture now reads as null, as destroyed Unity objects
			// do, is dropped and rebuilt below.
			if (s_atlasSpriteMat[materialKey].GetTexture("_AlphaTex") == null)
			{
				s_atlasSpriteMat.Remove(materialKey);
			}
		}
		if (!s_atlasSpriteMat.ContainsKey(materialKey))
		{
			if (s_DicResources.ContainsKey(alphaPath))
			{
				ResourceItem alphaRes = s_DicResources[alphaPath];
				alphaRes.SetType(EResType.Atlas);
				string alphaName = atlas + "_" + index;
				Texture2D alphaTex = alphaRes.Load(alphaName, typeof(Texture2D)) as Texture2D;
				// LoadShader here is the synchronous overload, so the shader must already be
				// cached.
				s_atlasSpriteMat.Add(materialKey, new Material(LoadShader(shaderName)));
				s_atlasSpriteMat[materialKey].SetTexture("_AlphaTex", alphaTex);
			}
			else
			{
				Logger.Error("【AtlasAlpha】缓存中不存在该资源：\natlas:" + atlas + " texture:" + atlas + "_" + index);
				return null;
			}
		}

		return s_atlasSpriteMat[materialKey];
	}

	public static Sprite LoadIcon(string iconName)
	{
		Sprite sprite = ResourceManager.LoadSprite("Icon", iconName);
		return sprite;
	}

	public static Sprite LoadIcon(int itemId)
	{
		// An unknown item id gives null.
		ConfigItemLine item = ItemDataManager.GetItem(itemId);
		if (item == null)
		{
			return null;
		}
		Sprite sprite = ResourceManager.LoadSprite("Icon", item.Icon);
		return sprite;
	}

	public static Sprite LoadHideIcon(string name)
	{
		return ResourceManager.LoadSprite("RoleIcon", name);
	}

	public static Sprite LoadWeaponIcon(int weaponId)
	{
		ConfigItemWeaponSkinLine item = ItemDataManager.GetItemWeapon(weaponId);
		return ResourceManager.LoadSprite("Weapon", item.Icon);
	}

	public static Sprite LoadRoleIcon(int id, int camp = 0)
	{
		if (id <= 0)
		{
			id = (camp == 2 ? 2 : 6); // 未选中时默认任意按钮
		}
		ConfigRoleIconLine data = ConfigManager.GetConfig<ConfigRoleIcon>().GetLine(id);
		if (data == null)
		{
			return null;
		}
		return ResourceManager.LoadSprite("RoleIcon", data.Name);
	}

	public static Sprite LoadRoleIconBig(int id, int camp = 0)
	{
		if (id <= 0)
		{
			id = (camp == 2 ? 2 : 6); // 未选中时默认任意按钮
		}
		ConfigRoleIconLine s_RoleIcon = ConfigManager.GetConfig<ConfigRoleIcon>().GetLine(id);
		// The large icon uses the configured name with "_b" appended, and the same id default as
		// LoadRoleIcon.
		return s_RoleIcon == null ? null : ResourceManager.LoadSprite("RoleIcon", s_RoleIcon.Name + "_b");
	}

	public static Sprite LoadArmyIcon(int level)
	{

		ConfigRoleLevel cfg = ConfigManager.GetConfig<ConfigRoleLevel>();
		ConfigRoleLevelLine line = cfg.GetLine(level);
		string icon = null;
		if (line != null)
		{
			icon = line.ArmyIcon;
		}
		else
		{
			// A level with no config line falls back to the icon of the last entry in m_dataArr.
			icon = cfg.m_dataArr[cfg.m_dataArr.Length - 1].ArmyIcon;
		}

		return ResourceManager.LoadSprite("Icon", icon);
	}

	public static Sprite LoadRankIcon(string type)
	{
		return ResourceManager.LoadSprite("Score", type);
	}


	public static Sprite LoadMoneyIcon(EnumMoneyType type)
	{
		return ResourceManager.LoadSprite("Common2", GetMoneyIconName(type));
	}

	public static string GetMoneyIconName(EnumMoneyType type)
	{
		// Any type not matched below falls back to "gold".
		if (type == EnumMoneyType.DIAMOND)
		{
			return "diamond";
		}
		else if (type == EnumMoneyType.MEDAL)
		{
			return "moneyMedal";
		}
		else if (type == EnumMoneyType.CASH)
		{
			return "moneyCash";
		}
		else if (type == EnumMoneyType.CORPS_COIN)
		{
			return "moneyCorpsCoin";
		}
		else if (type == EnumMoneyType.EVENTCOIN_002)
		{
			return "moneyVoucher";
		}
		else if (type == EnumMoneyType.CRYSTAL)
		{
			return "moneyCrystal";
		}
		else if (type == EnumMoneyType.ACTIVE_COIN)
		{
			return "active_coin";
		}
		else if (type == EnumMoneyType.RUNE_CHIP)
		{
			return "rune_chip";
		}
		else if (type == EnumMoneyType.VOUNCH)
		{
			return "cash";
		}
		else if (type == EnumMoneyType.QUIZ)
		{
			return "quiz";
		}
		else if (type == EnumMoneyType.SHAREDCOIN)
		{
			return "sharedcoin";
		}
		else if (type == EnumMoneyType.HERO_SOUL)
		{
			return "heropiece";

		}
		else
		{
			return "gold";
		}
	}

	public static Sprite LoadVipIcon(int vipLevel)
	{
		// Only levels 1 and 2 have icons; any other value, including 0, gives null.
		if (vipLevel == 1)
		{
			return ResourceManager.LoadSprite("Common", "member_icon");
		}
		else if (vipLevel == 2)
		{
			return ResourceManager.LoadSprite("Common", "high_member_icon");
		}
		else
		{
			return null;
		}
	}

	public static Sprite LoadVipIcon(MemberManager.MEMBER_TYPE enumVipLevel)
	{
		// The enum value is used directly as the level number.
		return LoadVipIcon((int)enumVipLevel);
	}

	public static void LoadUI(string path, Action<GameObject> callBack, bool clearAfterLoaded = false)
	{
		Load(path, (res) =>
		{
			//可能出现异步调用目标已被删除的情况
			if (res == null)
			{
				callBack(null);
				return;
			}

			// The instance is renamed to the prefab's name so it carries no "(Clone)" suffix, and
			// ResetRefer is applied to the instance rather than the prefab.
			GameObject go = UIHelper.Instantiate(res.MainAsset) as GameObject;
			UIImageManager.ResetRefer(go);
			go.name = res.MainAsset.name;

			callBack(go);
		}, EResType.UI, false, clearAfterLoaded);
	}

	public static GameObject LoadUI(string path)
	{
		// The synchronous form needs a cached entry and logs an error otherwise.
		ResourceItem res = Load(path, EResType.UI);
		if (res != null)
		{
			GameObject go = UIHelper.Instantiate(res.MainAsset) as GameObject;
			UIImageManager.ResetRefer(go);
			go.name = res.MainAsset.name;
			return go;
		}
		Logger.Error("【UI】缓存中不存在该资源：\npath:" + path);
		return null;
	}

	public static GameObject LoadUIRef(string path)
	{
		ResourceItem res = Load(path, EResType.UI);
		if (res != null)
		{
			// Returns the prefab itself, so ResetRefer runs on the shared asset.
			GameObject go = res.MainAsset as GameObject;
			UIImageManager.ResetRefer(go);
			return go;
		}
		Logger.Error("【UI】缓存中不存在该资源：\npath:" + path);
		return null;
	}

	public static RenderTexture LoadRenderTexture(string path)
	{
		ResourceItem res = Load(path, EResType.RenderTexture);
		if (res != null)
		{
			RenderTexture go = res.MainAsset as RenderTexture;
			return go;
		}
		Logger.Error("【UI】缓存中不存在该资源：\npath:" + path);
		return null;
	}

	public static void LoadConfigs(string path, Action<UnityEngine.Object[]> callBack)
	{
		// Loads with clearAfterLoaded, without dependency loading and with CRC calculation, then
		// hands back every asset in the bundle.
		Load(path, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}

			callBack(res.Assets);
		}, EResType.Config, false, true, false, true);
	}

	public static MultiLoadItem LoadMulti(string[] paths, Action<ResourceItem> eachCallBack, Action completeCallBack)
	{
		// Tag 0 is passed for every item in the batch.
		return Load(paths, 0, eachCallBack, completeCallBack);
	}

	public static MultiLoadItem LoadMulti(ResourceItem[] items, Action<ResourceItem> eachCallBack, Action completeCallBack)
	{
		return Load(items, 0, eachCallBack, completeCallBack);
	}

	public static void LoadAsset(string path, Action<UnityEngine.Object> callBack, bool clearAfterLoaded = false)
	{
		Load(path, (ResourceItem res) =>
		{
			if (res == null)
			{
				callBack(null);
				return;
			}

			callBack(res.MainAsset);
		}, clearAfterLoaded: clearAfterLoaded);
	}

	public static UnityEngine.Object LoadAsset(string path)
	{
		return Load(path, EResType.None).MainAsset;
	}

	public static UnityEngine.Object LoadAsset(string path, string name, Type type)
	{
		return Load(path, EResType.None).Load(name, type);
	}

	public static UnityEngine.Object[] LoadAssets(string path)
	{
		return Load(path, EResType.None).Assets;
	}

	/// <summary>
	/// 下载资源
	/// </summary>
	public static void DownloadAsset(string[] paths, Action<string, DownloadAssetsInfo> progressCallBack, string key = "")
	{
		// Each path's dependencies are queued ahead of the path itself; a path with no dependency
		// entry is queued alone.
		Queue<string> pathQueue = new Queue<string>();
		for (int i = 0; i < paths.Length; ++i)
		{
			if (!paths[i].IsNullOrEmpty())
			{
				if (DependDictionary.ContainsKey(paths[i]))
				{
					GetAllDependResources(paths[i], pathQueue);
				}
				pathQueue.Enqueue(paths[i]);
			}
		}

		List<string> allPaths = new List<string>();

		// A bundle is fetched only when neither the persistent copy nor the shipped streaming copy
		// matches the server CRC, so a stale persistent copy beside a matching streaming copy
		// needs no download.
		foreach (var p in pathQueue)
		{
			if (!p.IsNullOrEmpty())
			{
				string assetPath = p + ".assetbundle";
				string cacheFilePath = PathUtils.BundleResourcePath + PathUtils.PersistanceRelativelyPath + assetPath;
				string streamingFilePath = PathUtils.ReadPathBase + assetPath;
				string crc = ExtendFuncHelper.GetValue(s_DicVersionDictionary, assetPath, "");
				if (!File.Exists(cacheFilePath) || Util.CRC32String(File.ReadAllBytes(cacheFilePath)) != crc)
				{
					if (!File.Exists(streamingFilePath) || Util.CRC32String(File.ReadAllBytes(streamingFilePath)) != crc)
					{
						allPaths.Add(p);
					}
				}
			}
		}

		// Runs on Driver.singleton; the caller learns of progress only through progressCallBack.
		Driver.singleton.StartCoroutine(DownloadAssets(allPaths.ToArray(), progressCallBack, key));
	}

	private static IEnumerator DownloadAssets(string[] paths, Action<string, DownloadAssetsInfo> progressCallBack, string key)
	{
		// The record is stored before any request so DownloadProgressDic shows it from the start;
		// loadedCount rises for every bundle, whether or not it succeeded.
		DownloadAssetsInfo info = new DownloadAssetsInfo();
		info.maxCount = paths.Length;
		info.loadedCount = 0;
		downloadProgressDic[key] = info;
		for (int i = 0; i < paths.Length; i++)
		{
			string assetPath = paths[i] + ".assetbundle";
			string crc = ExtendFuncHelper.GetValue(s_DicVersionDictionary, assetPath, "");
			// The URL is updateUrl, then the current version and a slash, then the bundle path,
			// then "?v=" and the CRC, so a new CRC gives a different URL.
			string url = updateUrl + Global.currentVersion + "/" + assetPath + "?v=" + crc;
			byte[] bytes = null;
			for (int t_count = 0; t_count < 3; ++t_count)// 尝试3次下载
			{
				WWW www = new WWW(url);
				// info.www exposes the live request so progress can be read during the download;
				// it is cleared after each attempt.
				info.www = www;
				yield return www;
				while (!www.isDone && string.IsNullOrEmpty(www.error))
				{
					yield return null;
				}
				if (string.IsNullOrEmpty(www.error) && www.isDone)
				{
					bytes = www.bytes;
				}
				else
				{
					bytes = null;
				}
				www.Dispose();
				info.www = null;
				if (bytes != null)
				{
					if (crc == null)
					{
						break;//没有校验文件则不再尝试
					}
					else//有校验文件 则进行CRC校验
					{
						string bundleCrc = Util.CRC32String(bytes);
						// A mismatch retries; after three mismatches bytes still hold the last
						// download, and SaveABToLoaclFile checks the same table and refuses to
						// write it.
						if (crc != bundleCrc)
						{
							Logger.Log(string.Format("校验失败{0} SerCRC:{1} fileCRC:{2} {3}", t_count + 1, crc, bundleCrc, url));
							continue;
						}
					}
					break;
				}
				else
				{
					Logger.Log("下载失败" + (t_count + 1) + " " + url);
				}
			}

			if (bytes != null)
			{
				// SaveABToLoaclFile contains no yield return, so it runs to completion inside this
				// StartCoroutine call.
				monoDriver.StartCoroutine(SaveABToLoaclFile(assetPath, url, bytes));
			}

			info.loadedCount++;
			if (progressCallBack != null)
			{
				progressCallBack(key, downloadProgressDic[key]);
			}
		}

		// With nothing to fetch the callback still fires once, with maxCount 0, so callers get at
		// least one report.
		if (paths.Length == 0)
		{
			if (progressCallBack != null)
			{
				progressCallBack(key, downloadProgressDic[key]);
			}
		}
	}

	/// <summary>
	/// 获取待下载总体积
	/// </summary>
	/// <param name="paths"></param>
	/// <returns></returns>
	public static int GetAssetsSize(string[] paths)
	{
		// Without a size table the result is 0; with one it is at least 1, even when nothing needs
		// downloading.
		if (s_DicFileSizeDictionary == null)
		{
			return 0;
		}

		Queue<string> pathQueue = new Queue<string>();
		for (int i = 0; i < paths.Length; ++i)
		{
			pathQueue.Enqueue(paths[i]);
			// Unlike DownloadAsset, each path is queued before its dependencies.
			GetAllDependResources(paths[i], pathQueue);
		}

		List<string> allPaths = new List<string>();

		foreach (var p in pathQueue)
		{
			if (!p.IsNullOrEmpty())
			{
				string assetPath = p + ".assetbundle";
				string cacheFilePath = PathUtils.BundleResourcePath + PathUtils.PersistanceRelativelyPath + assetPath;
				string streamingFilePath = PathUtils.ReadPathBase + assetPath;
				if (!File.Exists(cacheFilePath) || Util.CRC32String(File.ReadAllBytes(cacheFilePath)) != ExtendFuncHelper.GetValue(s_DicVersionDictionary, assetPath, null))
				{
					if (!File.Exists(streamingFilePath) || Util.CRC32String(File.ReadAllBytes(streamingFilePath)) != ExtendFuncHelper.GetValue(s_DicVersionDictionary, assetPath, null))
					{
						allPaths.Add(p);
					}
				}
			}
		}

		int size = 0;
		foreach (string path in allPaths)
		{
			int t_nSize = 0;
			string a = path + ".assetbundle";
			if (s_DicFileSizeDictionary.ContainsKey(a))
			{
				int.TryParse(s_DicFileSizeDictionary[a], out t_nSize);
			}
			// Each size is divided by 1024 and truncated before summing: 1500 and 1500 give 1 + 1
			// = 2, while a single 500 gives 0, raised to 1 on return; missing or unparsable sizes
			// count as 0.
			size += t_nSize / 1024;

		}

		return Mathf.Max(1, size);
	}

	/// <summary>
	/// 校验外网资源CRC
	/// </summary>
	/// <param name="paths"></param>
	/// <returns></returns>
	public static bool CheckOutsideAssetsCrc(string[] paths)
	{
		// No outside table means nothing to check, so the result is true.
		if (s_DicOutsideDictionary == null)
		{
			return true;
		}

		Queue<string> pathQueue = new Queue<string>();
		for (int i = 0; i < paths.Length; ++i)
		{
			pathQueue.Enqueue(paths[i]);
			GetAllDependResources(paths[i], pathQueue);
		}

		foreach (var p in pathQueue)
		{
			if (!p.IsNullOrEmpty())
			{
				string assetPath = p + ".assetbundle";
				// Only bundles listed in the outside table are checked; the persistent copy is
				// preferred, the streaming copy is used when it is absent, and a missing file or a
				// CRC mismatch fails the whole check at once.
				if (s_DicOutsideDictionary.ContainsKey(assetPath))
				{
					string cacheFilePath = PathUtils.BundleResourcePath + PathUtils.PersistanceRelativelyPath + assetPath;
					if (!File.Exists(cacheFilePath))
					{
						cacheFilePath = PathUtils.ReadPathBase + assetPath;
						if (!File.Exists(cacheFilePath))
						{
							return false;
						}
					}
					string crc = Util.CRC32String(File.ReadAllBytes(cacheFilePath));
					if (s_DicOutsideDictionary[assetPath] != crc)
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// 从网络获取数据（如活动数据）
	/// </summary>
	/// <param name="pathURL"></param>
	/// <param name="loadedCallBack"></param>
	public static void LoadWebData(string pathURL, Action<string> loadedCallBack)
	{
		ResourceManager.monoDriver.StartCoroutine(LoadFromWeb(pathURL, loadedCallBack));
	}

	private static IEnumerator LoadFromWeb(string pathURL, Action<string> callBack)
	{
		WWW www = null;
		// A null or empty URL ends quietly; callBack runs only for a request with no error and
		// non-empty text.
		if (!string.IsNullOrEmpty(pathURL))
		{
			www = new WWW(pathURL);
			yield return www;
		}
		else
		{
			yield break;
		}

		if (www.error == null && !string.IsNullOrEmpty(www.text))
		{
			if (callBack != null)
			{
				callBack(www.text);
			}
		}

		www = null;
	}

	#endregion

	#region 核心解决方案

	public static Dictionary<string, DownloadAssetsInfo> DownloadProgressDic
	{
		get
		{
			return downloadProgressDic;
		}
	}

	/// <summary>
	/// 资源更新地址
	/// </summary>
	/// <returns></returns>
	public static string UpdateUrl
	{
		get
		{
			return updateUrl;
		}
		set
		{
			updateUrl = value;
		}
	}

	/// <summary>
	/// 资源加载
	/// </summary>
	/// <param name="path"></param>
	/// <param name="callBack"></param>
	/// <param name="resType"></param>
	/// <param name="saveAssetBundle"></param>
	/// <param name="clearAfterLoaded"></param>
	/// <param name="dependLoad"></param>
	private static void Load(string path, Action<ResourceItem> callBack, EResType resType = EResType.None, bool saveAssetBundle = false, bool clearAfterLoaded = false, bool dependLoad = true, bool needCRC = false, int tags = 0)
	{
		// An empty path answers null at once.
		if (path.IsNullOrEmpty())
		{
			if (callBack != null)
			{
				callBack(null);
			}
			return;
		}

		// The first request fixes saveAssetBundle, needCRC and tags for the entry; later requests
		// for the same path change only the type and the clear-after-load flag below.
		if (!s_DicResources.ContainsKey(path))
		{
			ResourceItem res = new ResourceItem(path, saveAssetBundle);
			res.NeedCRC = needCRC;
			res.AddTags(tags);
			s_DicResources.Add(path, res);
		}
		ResourceItem item = s_DicResources[path];
		// Each call overwrites the type and clear flag on the shared item, so the last caller's
		// settings win.
		item.SetType(resType);
		if (Logger.IsShowLog)
			item.StackInfo = UnityEngine.StackTraceUtility.ExtractStackTrace();
		item.IsClearAfterLoaded = clearAfterLoaded;

		// A load is started only when the item is not yet marked loaded; otherwise the callback is
		// just registered below.
		if (!item.IsLoaded)
		{
			if (m_loadMode == ELoadMode.Resources)
			{
				// In Resources mode a path ending in a slash is logged and the method returns
				// before registering callBack, so that caller gets no reply; in bundle mode the
				// same case answers null.
				if (path[path.Length - 1] == '/' || path[path.Length - 1] == '\\')
				{
					Logger.Error("资源不存在：\n路径：" + item.Path + "\n" + item.StackInfo + "\n");
					return;
				}
				monoDriver.StartCoroutine(LoadInMemory(item));
			}
			else if (m_loadMode == ELoadMode.AssetBundle)
			{
				if (path[path.Length - 1] == '/' || path[path.Length - 1] == '\\')
				{
					if (callBack != null)
					{
						callBack(null);
					}
					return;
				}

				// Bundles with dependencies load them first as a multi-load through the Update
				// pump, and the bundle file is read only in that batch's completion callback.
				if (dependLoad && DependDictionary.ContainsKey(item.Path))
				{
					Queue<string> list = new Queue<string>();
					GetAllDependResources(item.Path, list);
					LoadMulti(list.ToArray(), null, () =>
						{
							monoDriver.StartCoroutine(LoadResourceFromFile(item));
						});
				}
				else if (dependLoad && !DependDictionary.ContainsKey(item.Path) && item.Type == EResType.Atlas)
				{
					// An atlas without a dependency entry still goes through the pump, carrying
					// its ETC alpha companion when one exists; with an empty list the completion
					// runs once the pump reaches it, behind any batch already queued.
					Queue<string> list = new Queue<string>();
					if (UIHelper.IsEnableEtcAtlas())
					{
						string path4Etc = UIHelper.TryGetAtlasAlphaPath(item.Path);
						if (!string.IsNullOrEmpty(path4Etc))
						{
							list.Enqueue(path4Etc);
						}
					}

					LoadMulti(list.ToArray(), null, () =>
					{
						monoDriver.StartCoroutine(LoadResourceFromFile(item));
					});
				}
				else
				{
					monoDriver.StartCoroutine(LoadResourceFromFile(item));
				}
			}
		}

		// The callback is registered after the load starts, and the IsCompleted check covers items
		// that had already finished, whether in an earlier call or synchronously.
		item.AddCallBackFunc(callBack);
		if (item.IsCompleted)
		{
			item.LaunchCallBack();
		}
	}

	private static void Load(ResourceItem res, Action<ResourceItem> callBack, bool dependLoad = true)
	{
		// Re-issues a queued item with its own stored settings; the pump passes dependLoad false
		// because the batch has already queued the dependencies.
		Load(res.Path, callBack, res.Type, res.IsSaveAssetBundle, res.IsClearAfterLoaded, dependLoad, res.NeedCRC, res.Tag);
	}

	/// <summary>
	/// 资源加载
	/// </summary>
	/// <param name="path"></param>
	/// <param name="resType"></param>
	/// <returns></returns>
	private static ResourceItem Load(string path, EResType resType = EResType.None)
	{
		// Only looks up the cache and never starts a load; the item returned may still be loading,
		// and an uncached path logs and gives null.
		if (s_DicResources.ContainsKey(path))
		{
			ResourceItem res = s_DicResources[path];
			res.SetType(resType);
			return res;
		}
		Logger.Log("资源还未加载 {0}", path);
		return null;
	}

	private static MultiLoadItem Load(string[] paths, int tags, Action<ResourceItem> eachCallBack, Action completeCallBack)
	{
		// Cached entries are reused; unknown paths get fresh items with saveAssetBundle set, which
		// Load adds to the cache when the pump reaches them.
		List<ResourceItem> list = new List<ResourceItem>();
		for (int i = 0; i < paths.Length; ++i)
		{
			if (s_DicResources.ContainsKey(paths[i]))
			{
				list.Add(s_DicResources[paths[i]]);
			}
			else
			{
				list.Add(new ResourceItem(paths[i], true));
			}
		}
		return Load(list.ToArray(), tags, eachCallBack, completeCallBack);
	}

	/// <summary>
	/// 资源的多条目加载
	/// </summary>
	/// <param name="items"></param>
	/// <param name="eachCallBack"></param>
	/// <param name="completeCallBack"></param>
	/// <returns></returns>
	private static MultiLoadItem Load(ResourceItem[] items, int tags, Action<ResourceItem> eachCallBack, Action completeCallBack)
	{
		// Builds one batch in which each item is preceded by its transitive dependencies or, when
		// it has none, by its ETC alpha atlas; the whole batch then waits its turn in
		// s_loadingQueue.
		MultiLoadItem multiLoadItem = new MultiLoadItem();
		for (int i = 0; i < items.Length; ++i)
		{
			if (DependDictionary.ContainsKey(items[i].Path))
			{
                Queue<string> dependList = new Queue<string>();
				GetAllDependResources(items[i].Path, dependList);
				while (dependList.Count > 0)
				{
                    // A dependency is taken from the cache, else from the batch itself, else
                    // created; a path queued twice is handed to Load twice, and Load starts no
                    // second load for an item already marked loaded.
                    string s = dependList.Dequeue();
					if (s_DicResources.ContainsKey(s))
					{
						multiLoadItem.items.Enqueue(s_DicResources[s]);
					}
					else
					{
						bool contained = false;
						for (int j = 0; j < items.Length; ++j)
						{
							if (items[j].Path == s)
							{
								contained = true;
                                multiLoadItem.items.Enqueue(items[j]);
								break;
							}
						}
						if (!contained)
						{
							multiLoadItem.items.Enqueue(new ResourceItem(s, true));
						}
					}
				}
			}
			else if (UIHelper.IsEnableEtcAtlas())
			{
				string alphaPath = UIHelper.TryGetAtlasAlphaPath(items[i].Path);
				if (!string.IsNullOrEmpty(alphaPath))
				{
					multiLoadItem.items.Enqueue(new ResourceItem(alphaPath, items[i].Type, items[i].Tag, false));
				}
			}

			multiLoadItem.items.Enqueue(items[i]);
		}
		multiLoadItem.eachCallBack = eachCallBack;
		multiLoadItem.completeCallBack = completeCallBack;
		s_loadingQueue.Enqueue(multiLoadItem);
		// Update is called at once so an idle pump starts this batch without waiting for the next
		// frame.
		Update();

		return multiLoadItem;
	}

	public static void GetAllDependResources(string path, Queue<string> dependList)
	{
		// Depth-first walk that queues each dependency before its own dependencies: with A:B|C and
		// B:C, A yields [B, C]. The Contains test stops repeats and cycles; alpha companions are
		// added without that test.
		if (!DependDictionary.ContainsKey(path))
			return;
		var parents = DependDictionary[path];
		for (int i = 0; i < parents.Length; i++)
		{
			if (!dependList.Contains(parents[i]))
			{
				dependList.Enqueue(parents[i]);
				if(UIHelper.IsEnableEtcAtlas())
				{
					string path4Etc = UIHelper.TryGetAtlasAlphaPath(parents[i]);
					if (!string.IsNullOrEmpty(path4Etc))
					{
						dependList.Enqueue(path4Etc);
					}
				}
				GetAllDependResources(parents[i], dependList);
			}
		}
	}

	private static void InstantiateEx(UnityEngine.Object original, Action<GameObject> callback)
	{
		// The instance is created later in Update, one per call.
		instanceQueue.Enqueue(new InstanceItem() { obj = original, callback = callback });
	}

	public static bool start_crash = false;

	/// <summary>
	/// Set while the pump waits for one item's load callback, which keeps Update from starting the
	/// next item.
	/// </summary>
	private static bool s_bLoadDepending = false;
	private static MultiLoadItem s_curItem = null;
	/// <summary>
	/// float.MaxValue means no FileList rewrite is pending; SaveABToLoaclFile sets it three seconds
	/// ahead.
	/// </summary>
	private static float cacheUpdateTime = float.MaxValue;
	/// <summary>
	/// CRC reports gathered by verify_crc and sent together as one message.
	/// </summary>
	private static List<tos_player_verify_crc.info> l_tmp_verify_crc = new List<tos_player_verify_crc.info>();
	/// <summary>
	/// Send time for the batched CRC report; float.MaxValue while none is pending.
	/// </summary>
	private static float l_tmp_verify_crc_time = float.MaxValue;
	/// <summary>
	/// When true, every bundle read from file is also saved to the persistent folder.
	/// </summary>
	private static bool s_bIsSaveResToLocal = false;

	/// <summary>
	/// Path of the item the pump is waiting on; its callback clears it.
	/// </summary>
	private static string s_waiting_item_path;

	/// <summary>
	/// 加载处理
	/// </summary>
	public static void Update()
	{
		// Each save pushes cacheUpdateTime forward, so a burst of saves leads to one FileList
		// rewrite three seconds after the last save.
		if (Time.time > cacheUpdateTime)
		{
			cacheUpdateTime = float.MaxValue;
			UpdateFileList();
		}

		// The report waits until five seconds after the last added CRC and until login
		// verification has succeeded; the list is copied into the message and then cleared.
		if (l_tmp_verify_crc.Count > 0 && Time.time > l_tmp_verify_crc_time && ConnectToServer.LoginVerifySuccess)
		{
			if (Logger.IsShowLog)
			{
				string str = "";
				for (int i = 0; i < l_tmp_verify_crc.Count; ++i)
				{
					str += "send crc verify:" + l_tmp_verify_crc[i].path + " " + l_tmp_verify_crc[i].crc + "\n";
				}
				Logger.Log(str);
			}
			l_tmp_verify_crc_time = float.MaxValue;
			Global.g_GameClient.Send(new tos_player_verify_crc()
			{
				list = l_tmp_verify_crc.ToArray()
			});

			l_tmp_verify_crc.Clear();
		}

		// Only one deferred instantiation per call; since load callbacks also call Update, more
		// than one can still happen in a frame.
		if (instanceQueue.Count > 0)
		{
			InstanceItem gi = instanceQueue.Dequeue();
			if (gi.callback != null)
			{
				if (gi.obj)
					gi.callback(UnityEngine.Object.Instantiate(gi.obj) as GameObject);
				else
					gi.callback(null);
			}
		}


		if (s_loadingQueue.Count == 0)
		{
			return;
		}
		//防止下载正在加载的文件
		if (s_bLoadDepending)
		{
			// If the awaited path has left s_DicResources, for example through a Clear, the gate
			// is reopened instead of waiting for its callback.
			if (!string.IsNullOrEmpty(s_waiting_item_path) && !s_DicResources.ContainsKey(s_waiting_item_path))
			{
				s_bLoadDepending = false;
			}
			else
			{
				return;
			}
		}
		//取队列**是否加载依赖**资源
		s_curItem = s_loadingQueue.Peek();
		// An emptied batch is dequeued and its completion callback run; an exception from it is
		// logged, so later Update calls continue with the next batch.
		if (s_curItem.items.Count == 0)
		{
			// 出列
			s_curItem = null;
			MultiLoadItem item = s_loadingQueue.Dequeue();
			// 触发此队列的完成回调
			try
			{
				if (item.completeCallBack != null)
				{
					item.completeCallBack();
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
			return;
		}
		else
		{
			// 出列：资源条目队列
			ResourceItem entry = s_curItem.items.Dequeue();
			// The gate is set before Load because the callback can run synchronously for an item
			// already loaded, and that callback clears the gate again.
			s_bLoadDepending = true;
			s_waiting_item_path = entry.Path;
			// 加载资源，回调LoadCallBack
			//防止资源依赖重复加载
			Load(entry, (ResourceItem item1) =>
			{
				// s_curItem is still this batch here because only one item is in flight at a time.
				s_waiting_item_path = null;
				if (s_curItem.eachCallBack != null)
				{
					s_curItem.eachCallBack(item1);
				}
				s_bLoadDepending = false;
				// Calling Update from the callback moves straight to the next item, so a run of
				// already loaded items is handled by nested calls within one frame.
				Update();
			}, false);
		}
	}

	private static void LoadFromResources(ResourceItem item)
	{
		item.SetLoadState(EResItemLoadState.Loading);
		UnityEngine.Object obj = Resources.Load(item.Path);
		if (obj == null)
		{
			var objs = Resources.LoadAll(item.Path);
			if (objs == null || objs.Length == 0)
			{
				Logger.Error("资源不存在：\n路径：" + item.Path);
				return;
			}
			else
			{
				item.SetAssets(objs);
			}
		}
		else
		{
			item.SetMainAsset(obj);
		}
		item.SetLoadState(EResItemLoadState.Completed);
		if (item.IsClearAfterLoaded)
		{
			if (s_DicResources.ContainsKey(item.Path))
			{
				s_DicResources.Remove(item.Path);
			}
		}
	}

	private static IEnumerator LoadInMemory(ResourceItem item)
	{
		item.SetLoadState(EResItemLoadState.Loading);
		// A single asset is tried first with LoadAll as fallback, so a path that names several
		// assets gives an asset list and no main asset.
		ResourceRequest rr = UnityEngine.Resources.LoadAsync(item.Path);
		yield return rr;
		bool gotIt = true;
		var obj = rr.asset;
		if (obj)
		{
			item.SetMainAsset(obj);
		}
		else
		{
			var objs = UnityEngine.Resources.LoadAll(item.Path);
			if (objs == null || objs.Length == 0)
			{
				Logger.Error("资源不存在：\n路径：" + item.Path + "\n" + item.StackInfo + "\n");
				gotIt = false;
			}
			else
			{
				item.SetAssets(objs);
			}
		}
		if (!gotIt)
			item.SetLoadState(EResItemLoadState.Error);
		else
			item.SetLoadState(EResItemLoadState.Completed);

		// The cache entry is removed before callbacks run when clear-after-load is set, so
		// callbacks receive an item no longer in s_DicResources.
		if (item.IsClearAfterLoaded)
		{
			if (s_DicResources.ContainsKey(item.Path))
			{
				s_DicResources.Remove(item.Path);
			}
		}
		item.LaunchCallBack();
	}

	private static IEnumerator LoadResourceFromFile(ResourceItem item)
	{
		// An item already marked loaded is skipped, so a second coroutine for the same item exits
		// at once.
		if (item != null && !string.IsNullOrEmpty(item.Path) && !item.IsLoaded)
		{
			float loadTimeStamp = Time.realtimeSinceStartup;
			// GetResFullPathWww prefers a downloaded copy in the persistent folder over the
			// shipped one.
			string path = GetResFullPathWww(item.Path + ".assetbundle");
			if (path == null)
			{
				item.SetLoadState(EResItemLoadState.Error);
				Logger.Error(string.Format("加载资源失败，资源地址不存在：{0}.assetbundle\n{1}\n", item.Path, item.StackInfo));
				item.LaunchCallBack();
				yield break;
			}
			item.SetLoadState(EResItemLoadState.Loading);
			var www = new WWW(path);
			yield return www;
			// On the web platform the request is also polled until it finishes or fails.
			if (Driver.m_platform == EnumPlatform.web)
			{
				while (!www.isDone && string.IsNullOrEmpty(www.error))
				{
					yield return null;
				}
			}
			// Loads taking over one second are logged on non-mobile platforms.
			if (!Driver.isMobilePlatform && Time.realtimeSinceStartup - loadTimeStamp > 1)
			{
				Logger.Log(string.Format("加载耗时：[{0}]\nUrl:{1}", Time.realtimeSinceStartup - loadTimeStamp, path));
			}
			if (string.IsNullOrEmpty(www.error))
			{
				item.SetLoadState(EResItemLoadState.Completed);

				// The CRC is computed only for items created with needCRC and is queued for the
				// batched server report.
				if (item.NeedCRC)
				{
					item.CRC = Util.CRC32(www.bytes);
					verify_crc(item.Path + ".assetbundle", item.CRC);
					Logger.Log(string.Format("calc assetbundle crc of {0}:{1}", item.Path + ".assetbundle", item.CRC));
				}
				else
				{
					item.CRC = 0;
				}

				if (s_bIsSaveResToLocal)
				{
					monoDriver.StartCoroutine(SaveABToLoaclFile(item.Path + ".assetbundle", www.url, www.bytes));
				}

				// Without saveAssetBundle the main asset and every asset are extracted, callbacks
				// run while the bundle is still open, and the bundle is then unloaded with false
				// so the extracted objects stay alive.
				if (!item.IsSaveAssetBundle)
				{
					if (www.assetBundle != null)
					{
						item.SetMainAsset(www.assetBundle.mainAsset);
						item.SetAssets(www.assetBundle.LoadAllAssets());
					}
					item.LaunchCallBack();
					if (www.assetBundle != null)
						www.assetBundle.Unload(false);
					www.Dispose();
				}
				else
				{
					// With saveAssetBundle the bundle is handed to the item and stays loaded for
					// later lookups through it.
					item.SetAssetBundle(www.assetBundle);
					item.LaunchCallBack();
					www.Dispose();
				}
			}
			else
			{
				item.SetLoadState(EResItemLoadState.Error);
				Logger.Error(string.Format("加载资源失败：url-{0}, message-{1}\n{2}\n", www.url, www.error, item.StackInfo));
				item.LaunchCallBack();
			}

			// Clear skips items tagged 1 or still loading, so such an item stays cached despite
			// clear-after-load.
			if (item.IsClearAfterLoaded)
			{

				ResourceManager.Clear(item.Path);
			}
		}
	}

	private static void AppendCopyResBat(ResourceItem item)
	{
		if (!File.Exists("CopyRes.bat"))
		{
			File.AppendAllText("CopyRes.bat", "@echo off\r\n");
			File.AppendAllText("CopyRes.bat", "set WORK_PATH=StreamingAssetsLib\\StandaloneWindows\r\n");
			File.AppendAllText("CopyRes.bat", "set OUTPUT_PATH=Assets\\StreamingAssets\r\n");
			string[] baseFiles = new string[] { "Managed\\Client.dll.bytes", "Managed\\UpdateWorker.dll.bytes", "VersionInfo\\FileList.txt", "VersionInfo\\FileSize.txt", "Atlas\\UpdateWorkerBg.assetbundle", "Atlas\\UpdateWorker.assetbundle", "UI\\Update\\PanelUpdateBg.assetbundle", "UI\\Update\\PanelUpdate.assetbundle" };
			for (int i = 0; i < baseFiles.Length; i++)
			{
				File.AppendAllText("CopyRes.bat", string.Format("echo f | xcopy /y \"%WORK_PATH%\\{0}\" \"%OUTPUT_PATH%\\{0}\"\r\n", baseFiles[i]));
			}
		}
		File.AppendAllText("CopyRes.bat", string.Format("echo f | xcopy /y \"%WORK_PATH%\\{0}.assetbundle\" \"%OUTPUT_PATH%\\{0}.assetbundle\"\r\n", item.Path.Replace('/', '\\')));
	}

	public static string GetResFullPathWww(string path)
	{
		// Existence is tested on the file-system path, but the value returned uses the HeadPath
		// prefix for WWW; without a persistent copy the HeadReadPath location is used.
		if (File.Exists(PathUtils.BundleResourcePath + PathUtils.PersistanceRelativelyPath + path))
		{
			return PathUtils.HeadPath + PathUtils.PersistanceRelativelyPath + path;
		}
		else
		{
			return PathUtils.HeadReadPath + path;
		}
	}

	/// <summary>
	/// 获取Web数据
	/// </summary>
	/// <param name="path"></param>
	/// <param name="crc"></param>
	/// <returns></returns>
	private static IEnumerator GetDataFromServer(string path, string crc = null)
	{
		byte[] bytes = null;
		for (int t_count = 0; t_count < 3; ++t_count)
		{
			var www = new WWW(path);
			yield return www;
			while (!www.isDone && string.IsNullOrEmpty(www.error))
			{
				yield return null;
			}
			if (string.IsNullOrEmpty(www.error) && www.isDone)
			{
				bytes = www.bytes;
			}
			else
			{
				bytes = null;
			}
			www.Dispose();

			if (bytes != null)
			{
				if (crc != null)
				{
					string bundleCrc = Util.CRC32String(bytes);
					if (crc != bundleCrc)
					{
						Logger.Log(string.Format("校验失败{0} SerCRC:{1} fileCRC:{2} {3}", t_count + 1, crc, bundleCrc, path));
						continue;
					}
				}

				break;
			}
			else
			{
				Logger.Log("下载失败" + (t_count + 1) + " " + path);
			}
		}
		yield return bytes;
	}

	/// <summary>
	/// 释放资源
	/// </summary>
	/// <param name="path"></param>
	private static void Clear(string path, bool unloadAllLoadedObjects = false)
	{
		// Items tagged 1 or still loading are kept; any other item releases its assets and leaves
		// the cache.
		if (path != null && s_DicResources.ContainsKey(path))
		{
			ResourceItem item = s_DicResources[path];
			if (item.HasTags(1) || item.IsLoading)
			{
				return;
			}
			item.Clear(unloadAllLoadedObjects);
			s_DicResources.Remove(path);
		}
	}

	public static void Clear(int tags, bool opposite = false, bool unloadAllLoadedObjects = false)
	{
		// Paths are collected first because removing from s_DicResources while enumerating it
		// would throw.
		List<string> pathList = new List<string>();
		foreach (var item in s_DicResources)
		{
			// With opposite false, items carrying the tags are cleared; with opposite true, all
			// the others are.
			if (!opposite && item.Value.HasTags(tags) || opposite && !item.Value.HasTags(tags))
			{
				pathList.Add(item.Value.Path);
			}
		}
		for (int i = 0; i < pathList.Count; i++)
		{
			Clear(pathList[i], unloadAllLoadedObjects);
		}
		pathList.Clear();
	}

	public static void Clear(EResType resType, bool clearDepend = false)
	{
		List<string> pathList = new List<string>();
		Queue<string> dependList = new Queue<string>();
		foreach (var item in s_DicResources)
		{
			if (item.Value.Type == resType)
			{
				pathList.Add(item.Value.Path);
				// Dependencies are cleared as well even if other cached resources still use them,
				// subject to the tag and loading checks in Clear.
				if (clearDepend)
				{
					dependList.Clear();
					GetAllDependResources(item.Value.Path, dependList);
					pathList.AddRange(dependList);
				}
			}
		}
		for (int i = 0; i < pathList.Count; i++)
		{
			Clear(pathList[i]);
		}
		pathList.Clear();
	}

	public static string GetStreamingImage(string name)
	{
		string dirPath = String.Format("{0}{1}{2}",
			PathUtils.BundleResourcePath, PathUtils.PersistanceRelativelyPath, "ProjImg");
		string uiImgPath = String.Format("{0}/{1}", dirPath, name);
		// The path is returned at once; when the image is missing the copy runs as a coroutine, so
		// the file may not exist yet when the caller reads it.
		if (!File.Exists(uiImgPath))
		{
			Directory.CreateDirectory(dirPath);
			monoDriver.StartCoroutine(GetFileFromStreaming(name, uiImgPath));
		}
		return uiImgPath;
	}

	private static IEnumerator GetFileFromStreaming(string fileName, string filePath)
	{
		string remotePath = Path.Combine(Application.streamingAssetsPath, "ProjImg/" + fileName);
		// A streaming path containing "://" is a URL that File APIs cannot open, so it is fetched
		// through WWW; otherwise the file is copied directly.
		if (remotePath.Contains("://"))
		{
			WWW www = new WWW(remotePath);
			yield return www;
			byte[] bytes2 = www.bytes;
			File.WriteAllBytes(filePath, bytes2);
		}
		else File.Copy(remotePath, filePath);
	}

	/// <summary>
	/// 释放某个图集的资源（只支持Atlas）
	/// </summary>
	/// <param name="name"></param>
	public static void ClearAtlas(string name)
	{
		// The alpha companion uses the same AtlasAlpha path with an "_a" suffix that
		// LoadAtlasAlphaMaterial builds.
		Clear("Atlas/" + name);
		Clear("AtlasAlpha/" + name + "_a");
	}

	/// <summary>
	/// 释放某个资源 主资源及所有依赖资源
	/// </summary>
	/// <param name="path"></param>
	public static void ClearDepend(string path)
	{
		List<string> pathList = new List<string>();
		Queue<string> dependList = new Queue<string>();
		if (s_DicResources.ContainsKey(path))
		{
			// Only a cached path starts the clearing; its transitive dependencies are then cleared
			// whether or not other resources still use them.
			pathList.Add(path);
			dependList.Clear();
			GetAllDependResources(path, dependList);
			pathList.AddRange(dependList);
		}
		for (int i = 0; i < pathList.Count; i++)
		{
			Clear(pathList[i]);
		}
		pathList.Clear();
	}

	/// <summary>
	/// 资源清理
	/// </summary>
	public static void GarbageCollect()
	{
		// Managed collection runs first so objects it frees no longer hold references when
		// UnloadUnusedAssets looks for unused assets.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj != null)
		{
			UnityEngine.Object.Destroy(obj);
		}
	}

	/// <summary>
	/// 更新资源
	/// </summary>
	private static void UpdateFileList()
	{
		// Nothing is written while the local table is absent or empty.
		if (s_DicLocalVersionDictionary != null && s_DicLocalVersionDictionary.Count > 0)
		{
			float t = Time.realtimeSinceStartup;
			StringBuilder sb = new StringBuilder();
			foreach (var item in s_DicLocalVersionDictionary)
			{
				if (s_DicOutsideDictionary != null && s_DicOutsideDictionary.ContainsKey(item.Key))
				{
					// Each line is the key, "=", the CRC value, plus "=outside" for keys in the
					// outside table.
					sb.AppendLine(item.Key + "=" + item.Value + "=outside");
				}
				else
				{
					sb.AppendLine(item.Key + "=" + item.Value);
				}
			}
			var examplar = PathUtils.BundleResourcePath + PathUtils.DocBaseDirPath + "FileList.txt";
			try
			{
				var folderPath = Path.GetDirectoryName(examplar);
				if (!string.IsNullOrEmpty(folderPath) && !Directory.Exists(folderPath))
				{
					Directory.CreateDirectory(folderPath);
				}
				File.WriteAllText(examplar, sb.ToString());
			}
			catch (System.Exception e)
			{
				// Write failures are logged rather than thrown, so Update keeps running.
				Logger.Error(e.Message);
			}
			Logger.Log((Time.realtimeSinceStartup - t) + "s====================重写本地FileList.txt");
		}
	}

	public static IEnumerator SaveABToLoaclFile(string path, string url, byte[] bytes)
	{
		// && binds before ||, so file URLs are saved only in the editor, http URLs everywhere, and
		// anything else, including null, is skipped.
		if (url != null && (Application.isEditor && url.StartsWith("file") || url.StartsWith("http")))
		{
			string filePath = PathUtils.BundleResourcePath + PathUtils.PersistanceRelativelyPath + path;
			string checkMD5 = Util.CRC32String(bytes);
			// Bytes are written only when their CRC matches the server table, so an unverified
			// download never replaces the local copy.
			if (checkMD5 != ExtendFuncHelper.GetValue(s_DicVersionDictionary, path, null))
			{
				Logger.Error("文件保存校验失败：" + checkMD5 + " " + ExtendFuncHelper.GetValue(s_DicVersionDictionary, path, null) + "\n" + url);
			}
			else
			{
				try
				{
					string folderPath = Path.GetDirectoryName(filePath);
					if (!string.IsNullOrEmpty(folderPath) && !Directory.Exists(folderPath))
					{
						Directory.CreateDirectory(folderPath);
					}
					File.WriteAllBytes(filePath, bytes);
					Logger.Log("保存资源文件：" + filePath);
				}
				catch (System.Exception e)
				{
					Logger.Error(e.Message);
					yield break;
				}
				if (s_DicLocalVersionDictionary != null)
				{
					// The local table takes the new CRC, and the FileList rewrite is scheduled
					// three seconds ahead for Update to carry out.
					s_DicLocalVersionDictionary[path] = checkMD5;
					cacheUpdateTime = Time.time + 3;
				}
			}
		}
	}

	private static void verify_crc(string path, uint crc)
	{
		// Web builds send no CRC reports.
		if (Driver.m_platform == EnumPlatform.web)
		{
			return;
		}
		l_tmp_verify_crc.Add(new tos_player_verify_crc.info()
		{
			path = path,
			crc = crc
		});
		// Each addition resets the five-second timer, so reports go out together once additions
		// stop.
		l_tmp_verify_crc_time = Time.time + 5f;
	}
	#endregion
}
