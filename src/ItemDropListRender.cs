/*
 * Shows the label of an ItemDropInfo in a list row, reading it from the child named "Text".
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDropInfo
{
    public string type;
    public string subtype;
    public string label;
}

public class ItemDropListRender:ItemRender
{
    ItemDropInfo info;
    Text label;

    public override void Awake()
    {
        label = transform.Find("Text").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        info = data as ItemDropInfo;

        // Other data types leave the previous label in place.
        if (info == null) return;

        label.text = info.label;
    }
}
