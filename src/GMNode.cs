/*
 * A named tree of debug-command groups. Each node keeps its commands as parallel lists that share
 * one index, remembers each command's last input in PlayerPrefs under a "GM_" prefix, and runs a
 * command's callback after saving the input it was given.
 */
using System.Collections.Generic;
using UnityEngine;

public class GMNode
{
    public string name;
    public List<string> itemNames;
    public List<string> itemDefaultInputs;
    public List<System.Action> itemCallbacks;
    public List<GMItemType> itemTypes;
    public List<GMNode> children;

    public GMNode()
    {
        name = typeof(GMNode).Name;
        itemNames = new List<string>();
        itemDefaultInputs = new List<string>();
        itemTypes = new List<GMItemType>();
        itemCallbacks = new List<System.Action>();
        children = new List<GMNode>();
    }

    public GMNode AddChildIfNeed(string childName)
    {
        // The search is linear by name, so repeated calls with the same name return the existing
        // child instead of adding a duplicate.
        foreach (GMNode child in children)
        {
            if (child.name == childName)
            {
                return child;
            }
        }
        GMNode node = new GMNode();
        node.name = childName;
        children.Add(node);
        return node;
    }

    public void AddItem(string name, string defaultInput, System.Action callback, GMItemType type = GMItemType.NORMAL)
    {
        itemNames.Add(name);
        // The default is replaced by the last saved input for this name when one exists; items
        // with the same name share one saved value.
        itemDefaultInputs.Add(PlayerPrefs.GetString("GM_" + name, defaultInput));
        itemCallbacks.Add(callback);
        itemTypes.Add(type);
    }

    public void Execute(int index, string input)
    {
        string n = itemNames[index];
        PlayerPrefs.SetString("GM_" + n, input);
        // The input is stored before the callback runs, so during the callback both PlayerPrefs
        // and itemDefaultInputs already hold the new value.
        itemDefaultInputs[index] = input;
        itemCallbacks[index].Invoke();
    }
}
