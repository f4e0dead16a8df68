/*
 * A list row for one rune. It shows the rune's icon, its attribute text and how many copies are
 * still unplaced on the current page. A click sends an equip request for the page's selected slot.
 */
using UnityEngine.UI;

public class ItemRuneEquip : ItemRender
{
    private Image iconImg;
    private Text num;
    private Text attrTxt;
    private Text bg_Num;
    private Text bg_Level;
    private Text bg_Frame;
    private Text bg_Grade;

    private RuneInfo mData;

    //retrive our references
    public override void Awake()
    {
        var trans = transform;
        iconImg = trans.Find("icon").GetComponent<Image>();
        num = trans.Find("icon/text").GetComponent<Text>();
        attrTxt = trans.Find("attr").GetComponent<Text>();

        UGUIClickHandler.Get(gameObject.GetComponent<UnityEngine.BoxCollider>()).onPointerClick += OnClick;
        UGUIClickHandler.Get(iconImg.gameObject).onPointerClick += OnClick;
    }


    protected override void OnSetData(object data)
    {
        mData = data as RuneInfo;
        iconImg.SetSprite(ResourceManager.LoadSprite("Rune",mData.icon));
        attrTxt.text = RuneDataManager.GerRuneAttr(mData.runeItemId);
        // The count shown is the copies owned minus the copies already equipped on this page. For
        // example, a count of 5 with 2 already on the page gives "x3".
        num.text = "x" + (mData.count - RuneDataManager.RuneEquipNumInPage(mData.pageId,mData.runeId)).ToString();
    }


    //---- handlers ----
    void OnClick(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Equipping goes ahead only when the page's selected slot is EMPTY. If the slot is
        // occupied, the click does nothing.
        if (RuneDataManager.GetRunePageIndexState(mData.pageId, mData.selectIndex) != RuneState.EMPTY)
        {
            return;
        }
        NetClient.Send(new tos_player_equip_rune { page_id = mData.pageId,idx = mData.selectIndex,uid = mData.runeId});

    }




}
