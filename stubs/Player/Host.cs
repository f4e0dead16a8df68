// Stand-in for the Unity player (the host program): what the player does with each typed command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Host
    {
        /// <summary>Makes the boot object with Driver on it, as the engine does when the first scene loads.
        /// Returns null (and says why) when Driver is not in the build.</summary>
        public static GameObject Boot(TextWriter output)
        {
            Type driver = Type.GetType("Driver, Game");
            if (driver == null)
            {
                output.WriteLine("Driver is not in the build yet (see README.md): nothing to start.");
                return null;
            }
            HandOverGameDefine();
            GameObject go = new GameObject("Driver");
            go.AddComponent(driver);
            return go;
        }

        /// <summary>What the game's updater (UpdateWorker) hands to the game before it adds Driver: the package's
        /// VersionInfo/GameDefine.txt (key=value lines) in Global.Dic, under the updater's names.</summary>
        static void HandOverGameDefine()
        {
            string file = Path.Combine(EngineHost.AssetsRoot, "StreamingAssets", "VersionInfo", "GameDefine.txt");
            Type global = Type.GetType("Global, Game");
            if (!File.Exists(file) || global == null)
                return;
            Dictionary<string, string> cfg = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] kv = line.Split('=');
                if (kv[0].Length > 0 && !cfg.ContainsKey(kv[0]))
                    cfg.Add(kv[0], kv.Length > 1 ? kv[1] : "");
            }
            Func<string, string> get = key => cfg.ContainsKey(key) ? cfg[key] : "";
            Dictionary<string, object> dic = (Dictionary<string, object>)global.GetField("Dic").GetValue(null);
            dic["UpdateUrl"] = get("UpdateUrl");
            global.GetField("appVersion").SetValue(null, get("Version"));
            dic["LocalBigVersion"] = get("BigVersion");
            global.GetField("gameDefineServerlistUrl").SetValue(null, get("ServerlistUrl"));
            dic["GameDefineIdentifer"] = get("Identifer");
            dic["GameDefineSDKName"] = get("SDKName");
            dic["GameDefineLang"] = get("Lang");
            dic["GameDefineIsSmallPkg"] = get("IsSmallPkg");
            dic["LocalSmallVersion"] = get("SmallVersion");
            dic["IsGpPkg"] = get("IsGpPkg");
        }

        /// <summary>Runs one command line; returns false on quit.</summary>
        public static bool Run(string line, TextWriter output)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return true;
            int space = line.IndexOf(' ');
            string cmd = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (cmd)
            {
                case "quit":
                    return false;
                case "frames":
                    Frames(int.Parse(rest));
                    break;
                case "screen":
                    output.Write(Screen());
                    break;
                case "click":
                    Click(rest, output);
                    break;
                case "hold":
                    string[] h = Words(rest);
                    Hold(h[0], h.Length > 1 ? int.Parse(h[1]) : 1, output);
                    break;
                case "drag":
                    Drag(Words(rest), output);
                    break;
                case "type":
                    int cut = rest.IndexOf(' ');
                    TypeText(cut < 0 ? rest : rest.Substring(0, cut), cut < 0 ? "" : rest.Substring(cut + 1), output);
                    break;
                case "gui":
                    if (!EngineHost.ClickGui(rest))
                        output.WriteLine("no GUI button: " + rest);
                    break;
                case "slide":
                    string[] sl = Words(rest);
                    Slide(sl[0], float.Parse(sl[1], System.Globalization.CultureInfo.InvariantCulture), output);
                    break;
                case "pick":
                    string[] pk = Words(rest);
                    Pick(pk[0], int.Parse(pk[1]), output);
                    break;
                case "key":
                    string[] k = Words(rest);
                    Key(k[0], k.Length > 1 ? int.Parse(k[1]) : 1);
                    break;
                default:
                    output.WriteLine("unknown command: " + cmd);
                    break;
            }
            return true;
        }

        /// <summary>Runs frames with a little wall-clock time between them, as a device does, so that the
        /// server's answers arrive while they run.</summary>
        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                EngineHost.Frame();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>The active UI tree under each canvas, with the values a player reads.</summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in EngineHost.Roots())
            {
                if (root != null && root.activeSelf && First<Canvas>(root) != null)
                    Dump(root.transform, 0, sb);
            }
            return sb.ToString();
        }

        static T First<T>(GameObject go) where T : Component
        {
            T[] all = go.GetComponents<T>();
            return all.Length > 0 ? all[0] : null;
        }

        static void Dump(Transform tran, int depth, StringBuilder sb)
        {
            GameObject go = tran.gameObject;
            sb.Append(' ', depth * 2).Append(go.name);
            // GetComponents never adds a component to a blank placeholder, so the dump changes nothing.
            Text text = First<Text>(go);
            InputField input = First<InputField>(go);
            Toggle toggle = First<Toggle>(go);
            Slider slider = First<Slider>(go);
            if (First<Button>(go) != null)
                sb.Append(" [button]");
            if (text != null && !string.IsNullOrEmpty(text.text))
                sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            if (input != null)
                sb.Append(" [input \"").Append(input.text).Append("\"]");
            if (toggle != null)
                sb.Append(toggle.isOn ? " [on]" : " [off]");
            if (slider != null)
                sb.Append(" [").Append(slider.value).Append(']');
            sb.Append('\n');
            for (int i = 0; i < tran.childCount; i++)
            {
                Transform child = tran.GetChild(i);
                if (child.gameObject.activeSelf)
                    Dump(child, depth + 1, sb);
            }
        }

        /// <summary>The active object at a full path from a root, or else the first whose path ends with it.</summary>
        public static GameObject Find(string path)
        {
            GameObject found = null;
            foreach (GameObject root in EngineHost.Roots())
            {
                if (root == null || !root.activeSelf)
                    continue;
                found = Search(root.transform, root.name, path.Trim('/'));
                if (found != null)
                    break;
            }
            return found;
        }

        static GameObject Search(Transform tran, string full, string path)
        {
            if (full == path || full.EndsWith("/" + path))
                return tran.gameObject;
            for (int i = 0; i < tran.childCount; i++)
            {
                Transform child = tran.GetChild(i);
                if (!child.gameObject.activeSelf)
                    continue;
                GameObject found = Search(child, full + "/" + child.name, path);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>A click as a finger makes it: pointer down in one frame, up and click in the next.</summary>
        public static bool Click(string path, TextWriter output)
        {
            return Hold(path, 1, output);
        }

        /// <summary>A press held for n frames: pointer down in the first, up and click in the frame after the last.</summary>
        public static bool Hold(string path, int n, TextWriter output)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                output.WriteLine("no active object at " + path);
                return false;
            }
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = data.pressPosition = ScreenPoint(go);
            Step(() => ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler));
            Frames(n - 1);
            Step(() =>
            {
                ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
            });
            return true;
        }

        /// <summary>A drag with the mouse: words are PATH DX DY N [X Y] [KEY+KEY...]. The button goes down on the object
        /// (at its screen point, or at X Y), the pointer moves DX DY pixels in N even steps, one a frame, with drag
        /// events and the mouse's move (Mouse X/Y), then it goes up; the keys are held with the button.</summary>
        public static bool Drag(string[] words, TextWriter output)
        {
            GameObject go = Find(words[0]);
            if (go == null)
            {
                output.WriteLine("no active object at " + words[0]);
                return false;
            }
            Vector2 move = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
            int n = Math.Max(1, int.Parse(words[3]));
            float x;
            int next = 4;
            Vector2 start = ScreenPoint(go);
            if (words.Length > 5 && float.TryParse(words[4], out x))
            {
                start = new Vector2(x, float.Parse(words[5]));
                next = 6;
            }
            List<KeyCode> keys = new List<KeyCode> { KeyCode.Mouse0 };
            if (words.Length > next)
                keys.AddRange(KeyCodes(words[next]));
            foreach (KeyCode key in keys)
                EngineHost.HoldKey(key, n + 1);
            GameObject target = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = data.pressPosition = start;
            data.pointerDrag = target;
            EngineHost.PlaceMouse(start);
            Step(() => ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler));
            for (int i = 1; i <= n; i++)
            {
                Vector2 at = start + move * ((float)i / n);
                EngineHost.MoveMouse(at);
                bool first = i == 1;
                Step(() =>
                {
                    data.delta = at - data.position;
                    data.position = at;
                    if (first)
                        ExecuteEvents.Execute(target, data, ExecuteEvents.beginDragHandler);
                    ExecuteEvents.Execute(target, data, ExecuteEvents.dragHandler);
                });
            }
            Step(() =>
            {
                data.delta = Vector2.zero;
                ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.Execute(target, data, ExecuteEvents.endDragHandler);
            });
            return true;
        }

        /// <summary>Moves a Slider's handle to a value as a finger does: down on it, the value (its onValueChanged
        /// runs) in that frame, up in the next.</summary>
        public static bool Slide(string path, float value, TextWriter output)
        {
            GameObject go = Find(path);
            Slider slider = go != null ? First<Slider>(go) : null;
            if (slider == null)
            {
                output.WriteLine("no slider at " + path);
                return false;
            }
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = data.pressPosition = ScreenPoint(go);
            Step(() =>
            {
                ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
                slider.value = value;
            });
            Step(() => ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler));
            return true;
        }

        /// <summary>Picks a Dropdown's option as a finger does: a click on the dropdown opens its list, a click on
        /// the option's item then picks it (its onValueChanged runs).</summary>
        public static bool Pick(string path, int index, TextWriter output)
        {
            GameObject go = Find(path);
            if (go == null || First<Dropdown>(go) == null)
            {
                output.WriteLine("no dropdown at " + path);
                return false;
            }
            Click(path, output);
            GameObject list = Find(path + "/Dropdown List");
            if (list == null || index < 0 || index >= list.transform.childCount)
            {
                output.WriteLine("the dropdown at " + path + " shows no item " + index);
                return false;
            }
            return Click(path + "/Dropdown List/" + list.transform.GetChild(index).name, output);
        }

        /// <summary>Holds the keys (NAME or NAME+NAME...) together for n frames and runs those frames.</summary>
        public static void Key(string names, int n)
        {
            foreach (KeyCode key in KeyCodes(names))
                EngineHost.HoldKey(key, n);
            Frames(n);
        }

        static IEnumerable<KeyCode> KeyCodes(string names)
        {
            foreach (string name in names.Split('+'))
                yield return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        }

        static string[] Words(string rest)
        {
            return rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>One frame whose pointer events are sent by `input`, then the device's pause.</summary>
        static void Step(Action input)
        {
            EngineHost.Frame(input);
            System.Threading.Thread.Sleep(10);
        }

        /// <summary>Where the object stands on the screen, through the camera of its canvas.</summary>
        static Vector2 ScreenPoint(GameObject go)
        {
            Canvas canvas = go.GetComponentInParent<Canvas>();
            Camera cam = canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.worldCamera : null;
            return RectTransformUtility.WorldToScreenPoint(cam, go.transform.position);
        }

        /// <summary>Typing as a user does: a tap on the field, the text in the next frame, and the edit ended
        /// (the keyboard's Done) a few frames later.</summary>
        public static bool TypeText(string path, string text, TextWriter output)
        {
            GameObject go = Find(path);
            InputField field = go != null ? First<InputField>(go) : null;
            if (field == null)
            {
                output.WriteLine("no input field at " + path);
                return false;
            }
            Click(path, output);
            if (!field.isFocused)
            {
                output.WriteLine("the input field at " + path + " takes no input");
                return false;
            }
            Step(() => field.text = text);
            Frames(5);
            Step(() => field.DeactivateInputField());
            return true;
        }
    }
}
