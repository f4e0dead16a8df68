/*
 * A row for choosing which rune page to bind to the hero selected in the hero panel. OnSetData
 * shows the page name and a summed rune level count from RuneDataManager. The look image gets
 * tooltip content from a function rather than from fixed data. Clicking select sends the bind
 * request and closes the selection panel if it is open.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemRunePageSelect : ItemRender
{
    private Text levelTxt;
    private Text power;
    private Text powerTxt;
    private Text qualityNum;
    private Image lookImg;
    private Image selectImg;
    private GameObject openRoot;
    private p_rune_page mData;
    //retrive our references
    public override void Awake()
    {
        var trans = transform;
        levelTxt = trans.Find("Level/open/type").GetComponent<Text>();
        lookImg = trans.Find("Level/open/Look").GetComponent<Image>();
        selectImg = trans.Find("Level/open/Select").GetComponent<Image>();
        qualityNum = trans.Find("Level/open/num").GetComponent<Text>();
        openRoot = trans.Find("Level/open").gameObject;
        
        // The tooltip uses a function, so its text is built from mData's page at the moment the
        // tooltip asks for it, not when data is set.
        MiniTipsManager.get(lookImg.gameObject).miniTipsDataFunc = onClickLookInfo;
        UGUIClickHandler.Get(selectImg).onPointerClick += OnClickSelect;
    }
    protected override void OnSetData(object data)
    {
        mData = data as p_rune_page;
        ExtendFuncHelper.TrySetActive(openRoot,true);
        levelTxt.text = mData.name;
        qualityNum.text = RuneDataManager.GetPageAllRuneLevelCount(mData.page_id).ToString();
    }
    
    void OnClickHandler(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        
    }
    
    void OnClickSelect(UnityEngine.GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        NetClient.Send(new tos_player_hero_bind_rune{hero = PanelHero.SelectedHeroId,page = mData.page_id});
        if (UIManager.IsOpen<PanelRunePageSelect>())
            UIManager.HidePanel<PanelRunePageSelect>();
    }

    public ItemRunePageSelect()
    {

    }

    private MiniTipsData onClickLookInfo(UnityEngine.GameObject target)
    {
        var attr = RuneDataManager.GetPageRuneAttr(mData.page_id,"   ");
        // When the page has no attribute string, no tooltip data is returned.
        if (attr == null){
            return null;
        }
        return new MiniTipsData
        {
            name = "Total chip stats",
            dec = attr
        };
    }
}
