/*
 * Panel that lists the corps log. On show, UpdateView walks CorpsDataManager.m_logList from last
 * to first and turns each raw entry into rich text with FormatLogStr. It labels the first entry of
 * each new day with an "M-d" date and hands the result to a DataGrid whose rows are ItemCorpsLog
 * renders. FormatLogStr reports entry types it does not handle and returns null for them, and
 * UpdateView drops those. The OK button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game;
using System.Collections.Generic;
using System;

public class PanelCorpsLog : BasePanel
{
    #region UI变量
    DataGrid m_datagrid;
    #endregion;

    /// <summary>
    /// The Icon atlas is preloaded because rows load flag and emblem sprites from it.
    /// </summary>
    public PanelCorpsLog()
    {
        SetPanelPrefabPath("UI/Corps/PanelCorpsLog");
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("UI/Corps/PanelCorpsLog", EResType.UI);
    }

    public override void Init()
    {
        // The DataGrid is added at runtime to the scroll content, with its Render child used as
        // the row template.
        m_datagrid = m_tran.Find("background/scroll/content").gameObject.AddComponent<DataGrid>();
        m_datagrid.SetItemRender(m_tran.Find("background/scroll/content/Render"), typeof(ItemCorpsLog));
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("background/btnOk").gameObject).onPointerClick += OkClick;
    }

    #region EVENT
    private void OkClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }
    #endregion;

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

    public void UpdateView()
    {
        List<CorpsLogData> mdata = new List<CorpsLogData>();
        // Starts as a default DateTime; an entry gets a date label when its month or day differs
        // from the previous kept entry.
        DateTime mLastTiem = new DateTime();
        // Walks the list from its last element to its first, so the grid shows entries in reverse
        // of their stored order.
        for (int i = CorpsDataManager.m_logList.Count - 1; i >= 0; i--)
        {
            CorpsLogData temp = FormatLogStr(CorpsDataManager.m_logList[i]);
            if (temp == null)
            {
                // Skipped entries do not update mLastTiem, so the day comparison uses the previous
                // entry actually shown.
                continue;
            }
            DateTime mCurTime = TimeUtil.GetTime(CorpsDataManager.m_logList[i].log_time);
            // Only month and day are compared, not year. For entries at 3-5 10:00, 3-5 09:00 and
            // 3-4 22:00, the first gets "3-5", the second no label and the third "3-4".
            if (mLastTiem.Month != mCurTime.Month || mLastTiem.Day != mCurTime.Day)
            {
                temp.mouth = mCurTime.ToString("M-d");
            }
            mLastTiem = mCurTime;
            if (temp != null)
            {
                mdata.Add(temp);
            }
        }
        // The whole array replaces the grid's data on each update.
        m_datagrid.Data = mdata.ToArray();
    }

    /// <summary>
    /// Builds "HH:mm:ss " followed by a sentence chosen by log_type, with names wrapped in blue
    /// colour tags. It returns null for unhandled types.
    /// </summary>
    private CorpsLogData FormatLogStr(p_corps_log_toc m_data)
    {
        CorpsLogData mLog = new CorpsLogData();
        mLog.icon = m_data.icon;
        string content = "";
        string dateTmp = TimeUtil.GetTime(m_data.log_time).ToString("HH:mm:ss");
        content += dateTmp;
        content += " ";

        if (m_data.log_type == "agree_apply")
        {
            // opr_type is a 1-based index into PanelCorps.m_strPosition, so opr_type 1 reads
            // element 0.
            content += PanelCorps.m_strPosition[m_data.opr_type - 1];
            content += "<color=#59a5e5>" + m_data.opr_name + "</color>";
            content += "Approve of ";
            content += "<color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color>";
            content += "joining Corps";
        }
        else if (m_data.log_type == "kick")
        {
            content += PanelCorps.m_strPosition[m_data.opr_type - 1];
            content += "<color=#59a5e5>" + m_data.opr_name + "</color>";
            content += "Booted";
            content += "<color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color>";
            content += "out of the Corps";
        }
        else if (m_data.log_type == "quit")
        {
            content += "<color=#59a5e5>" + m_data.opr_name;
            content += "</color>";
            content += "left the corps";
        }
        else if (m_data.log_type == "change_member_type")
        {
            content += "Corps Member";
            content += "<color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color>";
            content += "was assigned to";
            content += "<color=#59a5e5>";
            // For this type, param is the new position, also 1-based.
            content += PanelCorps.m_strPosition[m_data.param - 1] + "</color>";
        }
        else if (m_data.log_type == "update_notice")
        {
            content += "<color=#59a5e5>" + PanelCorps.m_strPosition[m_data.opr_type - 1];
            content += " " + m_data.opr_name + "</color>";
            content += "released new notice";
        }
        else if (m_data.log_type == "change_icon")
        {
            content += "<color=#59a5e5>" + PanelCorps.m_strPosition[m_data.opr_type - 1];
            content += " " + m_data.opr_name + "</color>";
            content += "updated the Corps icon";
        }
        else if (m_data.log_type == "set_leader")
        {
            content += "The leader has";
            content += "<color=#59a5e5>" + m_data.mbr_name + "</color>";
        }
        else if (m_data.log_type == "impeach")
        {
            content += "demised";
            content += "<color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color>";
            content += "to";
            content += "<color=#59a5e5>";
            content += m_data.opr_name;
            content += "</color>";
            content += "became the new leader";
        }
        else if (m_data.log_type == "add_hero")
        {
            // param is a hero item id. Its item line gives HeroId, whose hero line supplies the
            // display name.
            ConfigItemHeroLine line = ConfigManager.GetConfig<ConfigItemHero>().GetLine(m_data.param);
            ConfigHeroLine _line = ConfigManager.GetConfig<ConfigHero>().GetLine(line.HeroId);
            content += "Corps Member";
            content += "<color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color>";
            content += "Received hero";
            content += "<color=#59a5e5>";
            content += _line.DispName;
            content += "</color>";
        }
        else if (m_data.log_type == "add_role")
        {
            // param is a skin item id, looked up in the hero-skin item config.
            ConfigItemHeroSkinLine line = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(m_data.param);
            content += "Corps Member";
            content += "<color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color>";
            content += "Received skin";
            content += "<color=#59a5e5>";
            content += line.DispName;
            content += "</color>";
        }
        else if (m_data.log_type == "honor_range")
        {
            // For this type param is a score; the title it reaches supplies the rank
            // text.
            string _line = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(m_data.param).Name;
            content += "Congratulations";
            content += "<color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color>";
            content += "Rank of Qualifying Contest reaches";
            content += "<color=#59a5e5>";
            content += _line;
            content += "</color>";
        }
        else if (m_data.log_type == "corps_grade")
        {
            // param is a corps grade id. Setting icon to -1 makes the row show the corps logo
            // instead of a portrait.
            ConfigCorpsGradeLine line = ConfigManager.GetConfig<ConfigCorpsGrade>().GetLine(m_data.param);
            content += "Corps Rating has been upgraded to <color=#59a5e5>";
            content += line.Name;
            content += "</color>, congratulations";
            mLog.icon = -1;
        }
        else if (m_data.log_type == "upgrade_max_member")
        {
            content += "Corps Member";
            content += "<color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color> enlarged corps to";
            // The numeric param is appended directly as text.
            content += m_data.param;
            content += "Thanks very much for your efforts.";
        }
        else if (m_data.log_type == "join")
        {
            content += "New member <color=#59a5e5>";
            content += m_data.mbr_name;
            content += "</color>";
            content += "joined the corps. Welcome!";
        }
        else
        {
            // Unhandled types are logged and return null, which UpdateView skips.
            Logger.Error("未处理的战队日志: " + m_data.log_type);
            return null;
        }
        mLog.log = content;
        return mLog;
    }

    public override void Update()
    {

    }
}
