/*
 * Shows a weapon skin entry: rarity-colored background and bar, the skin icon, and its display
 * name tinted by rarity.
 */
using UnityEngine;
using UnityEngine.UI;


namespace ItemRenders
{
    internal class WeaponSkinRender : ItemRender
	{
		Text v_desc;
		Image v_icon;
		Image v_bg;
		Image v_bgBar;

		public override void Awake()
		{
			var tr = transform;
			v_desc = tr.Find("txtEquipName").GetComponent<Text>();
			v_icon = tr.Find("imgEquip").GetComponent<Image>();
			v_bg = tr.Find("imgBg").GetComponent<Image>();
			v_bgBar = tr.Find("imgBgBar").GetComponent<Image>();
		}

		protected override void OnSetData(object data)
		{
			var es = data as ConfigItemWeaponSkinLine;
            // The rarity's color name builds both sprite keys, as a suffix for the background and
            // a prefix for the bar.
            v_bg.SetSprite(ResourceManager.LoadSprite(AtlasName.Common, "itembg_" + ColorUtil.GetRareColorName(es.RareType)), "");
            v_bgBar.SetSprite(ResourceManager.LoadSprite(AtlasName.Common, ColorUtil.GetRareColorName(es.RareType) + "_bg"), "");


			// Skins with no icon name hide the icon image instead of loading an empty key.
			if(!string.IsNullOrEmpty(es.Icon)){
				v_icon.SetSprite(ResourceManager.LoadIcon(es.Icon), es.SubType);
				v_icon.SetNativeSize();
				v_icon.enabled = true;
			}else{
				v_icon.enabled = false;
			}

			v_desc.enabled = true;
            v_desc.color = ColorUtil.GetRareColor(es.RareType);
			v_desc.text = es.DispName;
		}
    }
}
