/*
 * Fills one row of a ranking list from an ItemRankData and opens a player info tip when the row is
 * clicked. Awake caches the row's child widgets by path. OnSetData then writes the name, head,
 * value and background, and picks one of three ways to show the rank position. OnClick reads the
 * id back from m_renderData, which holds the last data given to the row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemRenderRank : ItemRender
{
    Image rank1;
    Image rank2;
    Image rank3;
    Text rank;
    Image bg1;
    Image bg2;
    Image imgHead;
    Image imgSex;
    Text txtName;
    Text txtValue;


    public override void Awake()
    {
        this.rank1 = m_tran.Find("rank/img1").GetComponent<Image>();
        this.rank2 = m_tran.Find("rank/img2").GetComponent<Image>();
        this.rank3 = m_tran.Find("rank/img3").GetComponent<Image>();
        this.rank = m_tran.Find("rank").GetComponent<Text>();
        // Both background images are optional in the row prefab, so they stay null when the child
        // is absent.
        if (m_tran.Find("bg1")) {
            this.bg1 = m_tran.Find("bg1").GetComponent<Image>();
        }
        if (m_tran.Find("bg2")) {
            this.bg2 = m_tran.Find("bg2").GetComponent<Image>();
        }
        this.imgHead = m_tran.Find("head/imgHead").GetComponent<Image>();
        this.imgSex = m_tran.Find("imgSex").GetComponent<Image>();
        this.txtName = m_tran.Find("txtName").GetComponent<Text>();
        this.txtValue = m_tran.Find("txtValue").GetComponent<Text>();

        // Any click on the row runs OnClick.
        UGUIClickHandler.Get(m_tran).SetClick(OnClick);
    }    

    protected override void OnSetData(object data)
    {
        ItemRankData rankData = data as ItemRankData;
        FriendModel.SetItemRenderBaseInfo(imgHead, imgSex, txtName, 0, 1, rankData.name);

        txtValue.text = rankData.val.ToString();

        // Odd positions show bg1 and even ones show bg2; a row without both backgrounds skips
        // this.
        if (bg1 && bg2) {
            bg1.enabled = (rankData.queue % 2 == 1);
            bg2.enabled = !bg1.enabled;
        }

        // Positions below 10 use one sprite: 1 to 3 load "rankG1" to "rankG3", and 4 to 9 load
        // "rank4" to "rank9", all from the "Common2" atlas.
        if (rankData.queue < 10)        
        {
            rank1.enabled = true;
            rank2.enabled = rank3.enabled = false;
            rank.enabled = false;

            rank1.SetSprite(ResourceManager.LoadSprite("Common2", (rankData.queue >= 4 ? "rank" : "rankG") + rankData.queue));
        }
        else if (rankData.queue < 100)
        {
            // Positions 10 to 99 show two digit sprites; for 42, rank2 gets "rank4" and rank3 gets
            // "rank2".
            rank1.enabled = false;
            rank2.enabled = rank3.enabled = true;
            rank.enabled = false;

            rank2.SetSprite(ResourceManager.LoadSprite("Common2", "rank" + (rankData.queue / 10)));
            rank3.SetSprite(ResourceManager.LoadSprite("Common2", "rank" + (rankData.queue % 10)));
        }
        else
        {
            // From position 100 the sprites are hidden and the number is shown as plain text.
            rank1.enabled  = false;
            rank2.enabled = false;
            rank3.enabled = false;
            rank.enabled = true;
            rank.text = rankData.queue.ToString();
        }
    }

    private void OnClick(GameObject target, PointerEventData data)
    {
        ItemRankData rankData = m_renderData as ItemRankData;
        UIManager.ShowPlayerInfoTip(rankData.id);
    }
}

/// <summary>
/// One ranking row, or the player's own entry; queue holds the 1-based position, and 0 means no
/// position.
/// </summary>
public class ItemRankData
{
    public Int64 id;
    public string name;
    public string corps_name;
    public int val;
    public int ext;
    public int queue;
}
