/*
 * Displays one mission reward. OnSetData takes an ItemInfo, looks up its item config, and shows
 * the icon at native size, the count as x{cnt} and the display name. Data of another type leaves
 * _data null.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionRewardItemRender : ItemRender
{
    private Image _img;
    private ItemInfo _data;
    private Text _count;
    private Text _name;

    public override void Awake()
    {
        _img = transform.Find("Image").GetComponent<Image>();
        _count = transform.Find("Num").GetComponent<Text>();
        _name = transform.Find("Name").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        _data = data as ItemInfo;
        ConfigItemLine item = ItemDataManager.GetItem(_data.ID);
        ItemDataManager.SetItemIcon(_img, item, true);
        _img.SetNativeSize();
        _count.text = string.Format("x{0}", _data.cnt);
        _name.text = item.DispName;
    }
}
