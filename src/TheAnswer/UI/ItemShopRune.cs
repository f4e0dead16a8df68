/*
 * A rune shop row that shows a rune config line's level, name, attributes, icon and the owned
 * count from the depot. A click opens the sell-and-buy panel for that rune id.
 */
using UnityEngine.UI;

namespace TheAnswer.UI
{
    public class ItemShopRune : ItemRender
    {
        private Text runeNameTxt;
        private Text runeDescTxt;
        private Image iconImg;
        private Text hasNumTxt;
        private Image selectImg;
        
        
        private ConfigItemRuneLine mData;

        //retrive our references
        public override void Awake()
        {
            runeNameTxt = transform.Find("runeName").GetComponent<Text>();
            runeDescTxt = transform.Find("runeDesc").GetComponent<Text>();
            iconImg = transform.Find("icon").GetComponent<Image>();
            hasNumTxt = transform.Find("hasNum").GetComponent<Text>();
            selectImg = transform.Find("select").GetComponent<Image>();

            UGUIClickHandler.Get(gameObject).onPointerClick += OnClickHandler;
        }

        protected override void OnSetData(object data)
        {
            mData = data as ConfigItemRuneLine;
            // The select object stays active; its Image's enabled flag is set below.
            selectImg.gameObject.SetActive(true);
            runeNameTxt.text = string.Format("Lv.{0} Chip: {1}", mData.RareType, mData.DispName);
            runeDescTxt.text = RuneDataManager.GerRuneAttr(mData.ID);
            iconImg.SetSprite(ResourceManager.LoadSprite("Rune", mData.Icon));
            // The select image marks a rune as not owned. It is enabled only when the depot count
            // is zero or less. Otherwise the text shows the count; for example, 2 gives "Have 2".
            var num = ItemDataManager.GetDepotItemNum(mData.ID);
            if (num > 0)
            {
                hasNumTxt.text = string.Format("Have {0}",num);
                selectImg.enabled = false;
            }
            else
            {
                hasNumTxt.text = string.Format("Haven't had");
                selectImg.enabled = true;
            }
        }

        private void OnClickHandler(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            // The rune id is passed as the panel's single parameter.
            UIManager.PopPanel<PanelRuneSellAndBuy>(new object[]{mData.ID });
        }
    }

}
