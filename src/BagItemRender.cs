/*
 * Draws one bag slot in a grid cell: the int data picks the sprite from the Event set, so data 2
 * loads "bag2".
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BagItemRender : ItemRender
{
    int viewBagIndex;
    Image viewBag;

    public override void Awake()
    {
        viewBagIndex = -1;
        viewBag = transform.Find("bagNum").GetComponent<Image>();
    }

    protected override void OnSetData(System.Object data)
    {
        viewBagIndex = (int)data;
        viewBag.SetSprite(ResourceManager.LoadSprite("Event", "bag" + viewBagIndex));
    }
}
