/*
 * A row in the rune page list that shows either an open page with its name or a locked
 * placeholder, with three clickable images. Awake finds its children by fixed paths and hooks the
 * click handlers. OnSetData must run before any click, because the handlers read mData. The edit
 * image hides the page list panel, sends this row's page id to the equip panel and records it as
 * the selected page.
 */
using UnityEngine.UI;
using UnityEngine;

public class ItemRunePage : ItemRender
{
    private Text levelTxt;
    private Text lockPageTxt;
    private Text lockDescTxt;
    private Image lookImg;
    private Image changeNameImg;
    private Image editImg;
    private GameObject openRoot;
    private GameObject lockRoot;
    
    private PageInfo mData;

    //retrive our references
    public override void Awake()
    {
        var trans = transform;
        levelTxt = trans.Find("Level/open/type").GetComponent<Text>();
        lockPageTxt = trans.Find("Level/lock/page").GetComponent<Text>();
        lockDescTxt = trans.Find("Level/lock/desc").GetComponent<Text>();
        changeNameImg = trans.Find("Level/open/ChangeName").GetComponent<Image>();
        lookImg = trans.Find("Level/open/Look").GetComponent<Image>();
        editImg = trans.Find("Edit").GetComponent<Image>();
        openRoot = trans.Find("Level/open").gameObject;
        lockRoot = trans.Find("Level/lock").gameObject;
        
        UGUIClickHandler.Get(changeNameImg).onPointerClick += OnClickChangeName;
        UGUIClickHandler.Get(lookImg).onPointerClick += OnClickHandler;
        UGUIClickHandler.Get(editImg).onPointerClick += OnClickEdit;
    }
	
    protected override void OnSetData(object data)
    {
        mData = data as PageInfo;
        // Each branch sets both roots, so a reused row shows only the state of its current page.
        if (mData.isOpen)
        {
            ExtendFuncHelper.TrySetActive(openRoot,true);
            ExtendFuncHelper.TrySetActive(lockRoot, false);
            levelTxt.text = mData.pageName;
        }
        else
        {
            ExtendFuncHelper.TrySetActive(openRoot, false);
            ExtendFuncHelper.TrySetActive(lockRoot, true);
            // A locked page shows its id appended to a fixed label; for example, page 3 gives
            // "Chip Page3".
            lockPageTxt.text = "Chip Page"+mData.pageId;
            lockDescTxt.text = "Haven't unlocked any chip page";
        }
    }
    
    void OnClickChangeName(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        UIManager.PopPanel<PanelRuneChangeName>();
    }

    void OnClickHandler(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
    }
    
    void OnClickEdit(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The list panel is hidden only if it is open. The equip panel is then refreshed for this
        // page before the static selected-page field is set, and the refresh gets an empty string
        // as its second argument.
        if (UIManager.IsOpen<PanelRunePage>())
            UIManager.HidePanel<PanelRunePage>();
        
        UIManager.GetPanel<PanelRuneEquip>().UpdateView(mData.pageId,"");
        PanelRuneEquip.m_selectPage = mData.pageId;
    }
}
