/*
 * Shows an item slot and its name, adding an Item component to the "Image" child in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderItem : ItemRender  {

	private Item item;
	private Text txtName;

	public override void Awake()
	{
		Transform transform= base.transform;
		item = transform.Find ("Image").gameObject.AddComponent<Item> ();
		txtName = transform.Find ("Text").GetComponent<Text> ();
	}

	protected override void OnSetData (object data)
	{
		// An int is an item ID looked up in config and shown with count 1; other data types leave
		// the row as it was.
		if (data is int) {
			ConfigItemLine configItemLine=ItemDataManager.GetItem((int)data);
			item.SetItem(configItemLine,1);
			txtName.text=configItemLine.DispName;
		} else if(data is ItemInfo) {
			item.SetItem((ItemInfo)data);
			txtName.text=item.ItemConfig.DispName;
		} 
	}
}
