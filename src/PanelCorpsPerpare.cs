/*
 * Shows a corps that is still preparing: its name, a two-layer logo, a countdown and the member
 * list. UpdateView reads everything from CorpsDataManager. It shows the creator in the fixed left
 * row and every other member in a looping grid. Update refreshes only the countdown text, about
 * once a second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelCorpsPerpare : BasePanel
{
    private Text time_txt;

    private DataGrid m_memberListDataGrid;

    public GameObject dropTarget;   // 隐藏罩
    /// <summary>
    /// Adds up frame time, so Update refreshes the countdown roughly once per second instead of
    /// every frame.
    /// </summary>
    private float t = 0;
    public PanelCorpsPerpare()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsPerpare");
        AddPreLoadRes("UI/Corps/PanelCorpsPerpare", EResType.UI);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
    }

    public override void Init()
    {
        time_txt = m_tran.FindChild("left/time_txt").GetComponent<Text>();
        m_memberListDataGrid = m_tran.Find("right/ScrollRect/content").gameObject.AddComponent<DataGrid>();
        m_memberListDataGrid.SetItemRender(m_tran.Find("right/ScrollRect/line"), typeof(ItemMemberInfo));
        m_memberListDataGrid.useLoopItems = true;
        dropTarget = m_tran.Find("dropTarget").gameObject;
    }

    public override void InitEvent()
    {
        m_tran.Find("back").gameObject.AddClick(BackClick);//返回
        dropTarget.AddClick(OnDropClick);
    }

    #region hide drop function
    void OnDropClick(GameObject target, PointerEventData eventData)
    {
        UIManager.HideDropList ();
        dropTarget.TrySetActive(false);
    }
    #endregion

    private void BackClick(GameObject target, PointerEventData eventData)
    {
        UIManager.ShowPanel<PanelMain2>();
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
        UpdateView();
    }

    //更新界面显示
    public void UpdateView()
    {
        m_tran.FindChild("left/name_txt").GetComponent<Text>().text = CorpsDataManager.m_corpsData.name;
        // Builds sprite names from the logo fields; for example logo_pannel 2 and logo_color 3
        // give "f2_c3", and logo_icon 7 gives "biaozhi_7".
        string name = "f" + CorpsDataManager.m_corpsData.logo_pannel.ToString() + "_c" + CorpsDataManager.m_corpsData.logo_color.ToString();
        m_tran.FindChild("left/middle_info/corps_info/logo/flag").GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Icon", name), "");
        string name2 = "biaozhi_" + CorpsDataManager.m_corpsData.logo_icon.ToString();
        m_tran.FindChild("left/middle_info/corps_info/logo/biaozhi").GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Icon", name2), "");
        m_tran.FindChild("left/middle_info/corps_info/logo/biaozhi").GetComponent<Image>().SetNativeSize();
        // Subtracts one from the member count to leave out the creator, matching the grid, which
        // skips the creator's row.
        m_tran.FindChild("left/member_num_txt").GetComponent<Text>().text = (CorpsDataManager.m_MemList1.Count -1)+ "/" + ConfigMisc.GetInt("corps_prepare_member_count");
		// Time left in a 172800-second (48-hour) window that starts at create_time, shown with
		// FormatTime.
		int diffTime = 172800 - TimeUtil.GetNowTimeStamp () + CorpsDataManager.m_corpsData.create_time;
		time_txt.text = TimeUtil.FormatTime(diffTime, (uint)3,false);

        m_tran.FindChild("left/line").gameObject.AddMissingComponent<ItemMemberInfo>().SetData(CorpsDataManager.GetMemberById(CorpsDataManager.m_corpsData.creator_id));


        List<p_corps_member_toc> memberList = new List<p_corps_member_toc>();
        // Builds the grid data from every member except the creator, keeping the shared list's
        // order.
        for (int i = 0; i < CorpsDataManager.m_MemList1.Count; i++)
        {
            if (CorpsDataManager.m_MemList1[i].id != CorpsDataManager.m_corpsData.creator_id)
            {
                memberList.Add(CorpsDataManager.m_MemList1[i]);
            }
        }
        m_memberListDataGrid.Data = memberList.ToArray();
    }

    public override void Update()
    {
        // Once more than a second has built up, one second is taken off and the countdown is
        // recomputed from the current timestamp.
        if (t > 1)
        {
            t--;
            int diffTime = 172800 - TimeUtil.GetNowTimeStamp() + CorpsDataManager.m_corpsData.create_time;
            time_txt.text = TimeUtil.FormatTime(diffTime, (uint)3, false);
        }
        t += Time.deltaTime;
    }
}
