/*
 * A batch-sell row for one rune config line. It shows the rune's level, name, attributes and depot
 * count, plus a tick image marking whether the rune is part of the sale. Its starting selection
 * comes from RuneDataManager's unselect record. Each click toggles the tick and dispatches the new
 * state with the rune id.
 */
using UnityEngine.UI;

namespace TheAnswer.UI
{
    public class ItemBatchSellRune : ItemRender
    {
        private Text runeNameTxt;
        private Text runeDescTxt;
        private Image iconImg;
        private Text hasNumTxt;
        private Image selectImg;

        /// <summary>
        /// OnSetData overwrites this, so the starting value of true matters only before data is
        /// set.
        /// </summary>
        private bool isSelect = true;
        
        
        private ConfigItemRuneLine mData;

        //retrive our references
        public override void Awake()
        {
            runeNameTxt = transform.Find("runeName").GetComponent<Text>();
            runeDescTxt = transform.Find("runeDesc").GetComponent<Text>();
            iconImg = transform.Find("icon").GetComponent<Image>();
            hasNumTxt = transform.Find("hasNum").GetComponent<Text>();
            selectImg = transform.Find("select").GetComponent<Image>();

            UGUIClickHandler.Get(gameObject).onPointerClick += OnselectHandler;
        }

        void OnselectHandler(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            isSelect = !isSelect;
            // The event is sent before the tick image changes; both use the toggled value.
            GameDispatcher.Dispatch("ui_rune_batch_sell_select",isSelect,mData.ID);
            if (isSelect)
            {
                selectImg.enabled = true;   
            }
            else
            {
                selectImg.enabled = false;   
            }
        }
        
        protected override void OnSetData(object data)
        {
            mData = data as ConfigItemRuneLine;
            // The tick's object is kept active, and only the Image's enabled flag shows the
            // selection.
            selectImg.gameObject.SetActive(true);
            runeNameTxt.text = string.Format("Lv.{0} Chip: {1}", mData.RareType, mData.DispName);
            iconImg.SetSprite(ResourceManager.LoadSprite("Rune", mData.Icon));
            runeDescTxt.text = RuneDataManager.GerRuneAttr(mData.ID);
            var num = ItemDataManager.GetDepotRuneItemNum(mData.ID);
            hasNumTxt.text = string.Format("x{0}",num);
            
            // A rune is shown as selected unless RuneDataManager lists its id as unselected.
            isSelect = !RuneDataManager.isBatchSellUnSelect(mData.ID);
            if (isSelect)
            {
                selectImg.enabled = true;   
            }
            else
            {
                selectImg.enabled = false;   
            }
        }
    }
}
