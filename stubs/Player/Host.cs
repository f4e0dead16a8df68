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
            GameObject go = new GameObject("Driver");
            go.AddComponent(driver);
            return go;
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
                    EngineHost.Frames(int.Parse(rest));
                    break;
                case "screen":
                    output.Write(Screen());
                    break;
                case "click":
                    Click(rest, output);
                    break;
                case "type":
                    int cut = rest.IndexOf(' ');
                    TypeText(cut < 0 ? rest : rest.Substring(0, cut), cut < 0 ? "" : rest.Substring(cut + 1), output);
                    break;
                case "key":
                    EngineHost.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    EngineHost.Frame();
                    break;
                default:
                    output.WriteLine("unknown command: " + cmd);
                    break;
            }
            return true;
        }

        /// <summary>The active UI tree under each canvas, with the values a player reads.</summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in EngineHost.Roots())
            {
                if (root != null && root.activeSelf && root.GetComponent<Canvas>() != null)
                    Dump(root.transform, 0, sb);
            }
            return sb.ToString();
        }

        static void Dump(Transform tran, int depth, StringBuilder sb)
        {
            GameObject go = tran.gameObject;
            sb.Append(' ', depth * 2).Append(go.name);
            Text text = go.GetComponent<Text>();
            InputField input = go.GetComponent<InputField>();
            Toggle toggle = go.GetComponent<Toggle>();
            Slider slider = go.GetComponent<Slider>();
            if (go.GetComponent<Button>() != null)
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

        /// <summary>A click as a finger makes it: pointer down, up, then click.</summary>
        public static bool Click(string path, TextWriter output)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                output.WriteLine("no active object at " + path);
                return false;
            }
            PointerEventData data = new PointerEventData(EventSystem.current);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
            return true;
        }

        public static bool TypeText(string path, string text, TextWriter output)
        {
            GameObject go = Find(path);
            InputField field = go != null ? go.GetComponent<InputField>() : null;
            if (field == null)
            {
                output.WriteLine("no input field at " + path);
                return false;
            }
            field.text = text;
            field.onEndEdit.Invoke(text);
            return true;
        }
    }
}
