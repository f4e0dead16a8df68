/*
 * List item with empty Awake and OnSetData, so binding shows nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemCorpsPrepare : ItemRender 
{

	public override void Awake()
	{

	}

    protected override void OnSetData (object data)
    {

    }
}
