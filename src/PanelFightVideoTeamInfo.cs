/*
 * Popup showing both teams of one record. OnShow unpacks the argument array sent by
 * FightVideoItem.OnLookClick into two five-slot role arrays for the left and right DataGrids, then
 * resolves the map name. Its play button marks the record as played in PlayerPrefs and sends the
 * watch request, as the list item does. Hiding the panel clears FightVideoCache.m_isPlaying.
 */
using UnityEngine.UI;
using UnityEngine;
using 졶;

/// <summary>
/// 玩家战斗概况
/// </summary>
public partial class PanelFightVideoTeamInfo : BasePanel
{
    DataGrid m_dataGrid1;
    DataGrid m_dataGrid2;

    Text m_mapNameText;
    Text m_modeNameText;

    long m_id;
    string chanelType;

    public PanelFightVideoTeamInfo()
    {
        SetPanelPrefabPath("UI/FightVideo/PanelFightVideoTeamInfo");
        AddPreLoadRes("UI/FightVideo/PanelFightVideoTeamInfo", EResType.UI);
    }

    public override void Init()
    {
        m_dataGrid1 = m_tran.Find("LeftList/content").gameObject.AddMissingComponent<DataGrid>();
        m_dataGrid1.SetItemRender(m_tran.Find("LeftList/content/ItemTeamMember").gameObject, typeof(TeamMemberItem));
        // Five empty slots give each list a fixed row count before any record is shown.
        m_dataGrid1.Data = new object[5];

        m_dataGrid2 = m_tran.Find("RightList/content").gameObject.AddMissingComponent<DataGrid>();
        m_dataGrid2.SetItemRender(m_tran.Find("RightList/content/ItemTeamMember").gameObject, typeof(TeamMemberItem));
        m_dataGrid2.Data = new object[5];
        m_modeNameText = m_tran.Find("modeName").GetComponent<Text>();
        m_mapNameText = m_tran.Find("mapName").GetComponent<Text>();

    }
    public override void InitEvent()
    {
        //点击关闭回调
        GameObject closeGo = m_tran.Find("close").gameObject;
        젒.Get(closeGo).졶((g, p) => { HidePanel(); });

        //点击播放战况
        GameObject playbtnGo = m_tran.Find("playbtn").gameObject;
        젒.Get(playbtnGo).졶(onPlayVideo);
    }

    /// <summary> 播放战况 </summary>
    private void onPlayVideo(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        int isPlayed = PlayerPrefs.GetInt("fightVideo_" + m_id);
        if (isPlayed == 0)
            PlayerPrefs.SetInt("fightVideo_" + m_id, 1);
        FightVideoCache.m_isPlaying = true;
        // Unlike FightVideoItem.OnPlayClick, this path leaves FightVideoCache.m_fightVideoId
        // unchanged.
        NetClient.Send(new tos_record_watch_record() { id = m_id });
    }
    public override void OnShow()
    {
        if (HasParams(1))
        {
            m_modeNameText.text = m_params[0].ToString();
            int id = System.Convert.ToInt32(m_params[1]);
            // This is an unboxing cast, so the third argument must already be a boxed long; a
            // boxed int would throw InvalidCastException.
            m_id =(long)m_params[2];
            chanelType = m_params[3].ToString();
            p_team_info[] teamInfo = m_params[3] as p_team_info[];
            // Each side has five slots, and a team with fewer roles leaves null entries at the
            // end, which the grid receives unchanged.
            p_team_role[] arr = new p_team_role[5];
            p_team_role[] arr2 = new p_team_role[5];

            for (int i = 0; i < teamInfo[0].roles.Length; i++)
            {

                arr[i] = teamInfo[0].roles[i];
            }
            for (int i = 0; i < teamInfo[1].roles.Length; i++)
            {
                arr2[i] = teamInfo[1].roles[i];
            }

            m_dataGrid1.Data = arr;
            m_dataGrid2.Data = arr2;
            showMapID(id);
        }
    }
    /// <summary>
    /// Shows the name of the map the video was fought on.
    /// </summary>
    void showMapID(int id)
    {
        ConfigMapListLine line = ConfigManager.GetConfig<ConfigMapList>().GetLine(id.ToString());
        // An unknown map id shows an empty name instead of failing.
        m_mapNameText.text = line != null ? line.MapName : "";
    }

    public override void OnHide()
    {
        FightVideoCache.m_isPlaying = false;
    }
    public override void OnBack()
    {
    }
    public override void OnDestroy()
    {

    }
    public override void Update()
    {
    }

}
