/*
 * Renders one player's row in a match result list from a SettlePlayerInfo. The base renderer
 * caches its child widgets in Awake. Its OnSetData then fills the shared row: head, sex and name,
 * kills, score and rank value, an odd/even background stripe, and the rank digits as sprites. The
 * PvE subclass adds a grid of reward items, each drawn by ItemRenderSettleReward, and the PvP
 * subclass adds MVP and ace badges and a menu button. Clicking a row opens the player info tip for
 * the row's userId.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemRenderSettleBase : ItemRender
{
    private Image         imgRank1;
    private Image         imgRank2;
    private Image         imgRank3;
    private Image         imgBgOdd;
    private Image         imgBgEven;
    private Image         imgHead;
    private Image         imgSex;
    private Text          textName;
    private Text          textCamp;
    private Text          textKill;
    private Text          textScore;
    private Text          textRankValue;
    private Button        buttonForce;

    public override void Awake()
    {
        imgRank1 = m_tran.Find("rank/img1").GetComponent<Image>();
        imgRank2 = m_tran.Find("rank/img2").GetComponent<Image>();
        imgRank3 = m_tran.Find("rank/img3").GetComponent<Image>();

        // Stripe backgrounds are optional in the prefab. These fields stay null when a stripe is
        // absent, and OnSetData then leaves the stripes alone.
        if (m_tran.Find("bg1"))
        {
            imgBgOdd = m_tran.Find("bg1").GetComponent<Image>();
        }
        if (m_tran.Find("bg2"))
        {
            imgBgEven = m_tran.Find("bg2").GetComponent<Image>();
        }

        imgHead = m_tran.Find("head/imgHead").GetComponent<Image>();
        imgSex = m_tran.Find("imgSex").GetComponent<Image>();
        textName = m_tran.Find("txtName").GetComponent<Text>();
        textCamp = m_tran.Find("txtCamp").GetComponent<Text>();
        textKill = m_tran.Find("txtKill").GetComponent<Text>();
        textScore = m_tran.Find("txtScore").GetComponent<Text>();
        textRankValue = m_tran.Find("txtRankValue").GetComponent<Text>();
        buttonForce = m_tran.Find("btnForce").GetComponent<Button>();

        UIEventListener.Get(m_tran).onClick = OnItemClick;
    }

    protected override void OnSetData(object data)
    {
        SettlePlayerInfo playerInfo = data as SettlePlayerInfo;
        if (playerInfo == null)
        {
            return;
        }

        FriendModel.SetItemRenderBaseInfo(imgHead, imgSex, textName, playerInfo.icon, playerInfo.sex, playerInfo.name);
        textKill.text = playerInfo.killNum.ToString();
        textScore.text = playerInfo.score.ToString();
        textRankValue.text = playerInfo.rankValue.ToString();
        if (imgBgOdd != null && imgBgEven != null)
        {
            // Odd ranks show bg1 and even ranks show bg2, so rows alternate; for rank 4, 4 % 2 is
            // 0 and bg2 shows.
            imgBgOdd.enabled = (playerInfo.rank % 2) == 1;
            imgBgEven.enabled = !imgBgOdd.enabled;
        }
        // Ranks below 10 use one sprite, with a separate 'rankG' set for ranks up to 3: rank 2
        // loads 'rankG2' and rank 7 loads 'rank7'. Higher ranks are split into a tens sprite and a
        // units sprite, so rank 23 loads 'rank2' and 'rank3'.
        if (playerInfo.rank < 10)
        {
            imgRank1.enabled = true;
            imgRank2.enabled = imgRank3.enabled = false;
            ExtendFuncHelper.SetSprite(imgRank1, ResourceManager.LoadSprite("Common2", (playerInfo.rank <= 3 ? "rankG" : "rank") + playerInfo.rank));
        }
        else
        {
            imgRank1.enabled = false;
            imgRank2.enabled = imgRank3.enabled = true;
            ExtendFuncHelper.SetSprite(imgRank2, ResourceManager.LoadSprite("Common2", "rank" + (playerInfo.rank / 10)));
            ExtendFuncHelper.SetSprite(imgRank3, ResourceManager.LoadSprite("Common2", "rank" + (playerInfo.rank % 10)));
        }
        // The button is hidden on the local player's own row, found by comparing userId with
        // PlayerSystem.roleId.
        ExtendFuncHelper.TrySetActive(buttonForce.gameObject, PlayerSystem.roleId != playerInfo.userId);
    }

    void OnItemClick(GameObject target, PointerEventData eventData)
    {
        // m_renderData is cast back to SettlePlayerInfo, so the row must have been given such data
        // before it is clicked.
        UIManager.ShowPlayerInfoTip((m_renderData as SettlePlayerInfo).userId);
    }
}

public class ItemRenderSettlePve : ItemRenderSettleBase
{
    private DataGrid        dataGridReward;

    public override void Awake()
    {
        base.Awake();     

        // Each row renderer builds its own reward grid once. Its items don't raise click events,
        // and no item is selected automatically when the grid is filled.
        dataGridReward = m_tran.Find("items/content").gameObject.AddComponent<DataGrid>();
        dataGridReward.SetItemRender(m_tran.Find("items/content/item"), typeof(ItemRenderSettleReward));
        dataGridReward.useClickEvent = false;
        dataGridReward.autoSelectFirst = false;
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);

        SettlePlayerInfo playerInfo = data as SettlePlayerInfo;
        if (playerInfo == null)
        {
            return;
        }
        base.OnSetData(data);
        // The grid gets the player's itemList as is and renders one ItemRenderSettleReward per
        // entry.
        dataGridReward.Data = playerInfo.itemList;
    }
}

public class ItemRenderSettlePvp : ItemRenderSettleBase
{
    private Image         imgAce;
    private Image         imgMvp;
    private Button        buttonMore;

    public override void Awake()
    {
        base.Awake();
        imgAce = m_tran.Find("imgAce").GetComponent<Image>();
        imgMvp = m_tran.Find("imgMvp").GetComponent<Image>();
        buttonMore = m_tran.Find("btnMore").GetComponent<Button>();

        // Assigning onClick replaces the handler set in base.Awake on the same listener with this
        // class's own OnItemClick.
        UIEventListener.Get(m_tran).onClick = OnItemClick;
        UIEventListener.Get(buttonMore.gameObject).onClick = OnButtonMoreClick;
    }

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);

        SettlePlayerInfo playerInfo = data as SettlePlayerInfo;
        if (playerInfo == null)
        {
            return;
        }
        imgMvp.enabled = playerInfo.isMvp;
        // Gold and silver ace share one image; when both flags are set, the gold sprite wins.
        imgAce.enabled = playerInfo.isSilverAce || playerInfo.isGoldAce;
        if (imgAce.enabled)
        {
            ExtendFuncHelper.SetSprite(imgAce, ResourceManager.LoadSprite("Common2", playerInfo.isGoldAce ? "goldace" : "silverace"));
        }
        ExtendFuncHelper.TrySetActive(buttonMore.gameObject, PlayerSystem.roleId != playerInfo.userId);
    }

    void OnItemClick(GameObject target, PointerEventData eventData)
    {
        UIManager.ShowPlayerInfoTip((m_renderData as SettlePlayerInfo).userId);
    }

    void OnButtonMoreClick(GameObject target, PointerEventData eventData)
    {
        long userId = (m_renderData as SettlePlayerInfo).userId;
        string name = (m_renderData as SettlePlayerInfo).name;
        // The menu sits at a fixed x and at a y offset by the row's anchored position, so it
        // follows the clicked row. It offers only the report entry.
        PopMenu.ShowPopMenu(userId, name, new Vector2(414f, 266f + m_tran.anchoredPosition.y), new string[] { PopMenuItem.Report });
    }
}

public class ItemRenderSettleReward : ItemRender
{
    private Item item;

    public override void Awake()
    {
        item = m_tran.Find("item").gameObject.AddComponent<Item>();
    }

    protected override void OnSetData(object data)
    {
        // Data other than a p_result_item leaves the slot unchanged.
        p_result_item itemInfo = data as p_result_item;
        if (itemInfo == null)
        {
            return;
        }
        item.SetItemId(itemInfo.item_id, itemInfo.item_cnt);
    }
}
