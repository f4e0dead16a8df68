/*
 * A batch-sell row for one chip level, stored as an int in mData. Clicking the row toggles its
 * selection, swaps the background sprite, shows or hides the buy button, and dispatches the new
 * state together with the level. The buy button dispatches a request to show that level's rune
 * items.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TheAnswer.UI
{
    public class ItemBatchSellLevelSelect : ItemRender
    {
        private Image bgImg;
        private Image iconImg;
        private Text levelStrTxt;
        private GameObject btnBuy;
        private int mData;
        private  bool isSelect = false;
        
        //retrive our references
        public override void Awake()
        {
            bgImg = transform.Find("bg").GetComponent<Image>();
            levelStrTxt = transform.Find("txtLevel").GetComponent<Text>();
            iconImg = transform.Find("icon").GetComponent<Image>();
            btnBuy = transform.Find("btnBuy").gameObject;

            UGUIClickHandler.Get(btnBuy).onPointerClick += OnSelectHandler;
            UGUIClickHandler.Get(gameObject).onPointerClick += OnClickHandler;
        }

        void OnClickHandler(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            isSelect = !isSelect;
            UpdateItemSelect();
            GameDispatcher.Dispatch("ui_rune_batch_sell_level_select",isSelect,mData);
        }
        
        void OnSelectHandler(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            GameDispatcher.Dispatch("ui_rune_batch_sell_show_rune_item",mData);
        }

        protected override void OnSetData(object data)
        {
            mData = (int)data;
            // Selection resets with each new data, so a reused row starts unselected whatever its
            // earlier level was. The icon sprite name comes from the level; for example, level 3
            // loads "sale_3".
            isSelect = false;
            iconImg.SetSprite(ResourceManager.LoadSprite("Rune",string.Format("sale_{0}",mData)));
            levelStrTxt.text = string.Format("Lv.{0} Chip", mData);
            UpdateItemSelect();
        }


        public void UpdateItemSelect()
        {
            // Only a selected row shows the buy button and the pressed background.
            if (isSelect)
            {
                bgImg.SetSprite(ResourceManager.LoadSprite("Rune", "piliang_down"));
                btnBuy.SetActive(true);   
            }else
            {
                bgImg.SetSprite(ResourceManager.LoadSprite("Rune", "piliang_up"));
                btnBuy.SetActive(false);
            }
        }
    }

}
