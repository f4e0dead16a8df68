/*
 * Renders one entry of the battle-record list. Awake caches the child widgets and builds two
 * FightVideoTeamView instances, OnSetData fills them from a p_record_history, and the two click
 * handlers act on the stored record. A PlayerPrefs integer keyed "fightVideo_" plus the record id
 * marks a record as played. This item sets that flag, and the team views and the team-info panel
 * read or set the same key. Playing a record also sets FightVideoCache.m_isPlaying and
 * m_fightVideoId before the watch request is sent.
 */
using UnityEngine.UI;
using UnityEngine;
using 졶;

public class FightVideoItem : ItemRender
{
    private GameObject m_playedGo;
    private Text m_modeText;
    private Text m_timeText;
    private Text m_playedCountText;
    private GameObject m_corpsMatchFlagGo;

    private Text m_matchModeText;

    private p_record_history m_data;
    private string m_modeConfigName;
    private GameObject m_lookIcon;
    private GameObject m_playBtn;

    /// <summary>
    /// Slots 0 and 1 map to the children item1 and item2, and OnSetData writes teams[i] into view
    /// i, so a record is expected to carry at most two teams.
    /// </summary>
    private FightVideoTeamView[] m_teamViews = new FightVideoTeamView[2];

    public override void Awake()
    {
        m_playedGo = transform.Find("playedText").gameObject;
        m_modeText = transform.Find("modeText").GetComponent<Text>();
        m_timeText = transform.Find("timeText").GetComponent<Text>();
        m_playedCountText = transform.Find("playedCountText").GetComponent<Text>();

        m_corpsMatchFlagGo = transform.Find("corpsMatchFlag").gameObject;
        m_matchModeText = transform.Find("corpsMatchFlag/Text").GetComponent<Text>();
        m_lookIcon = transform.Find("lookIcon").gameObject;
        m_playBtn = transform.Find("playbtn").gameObject;
        젒.Get(m_lookIcon).졶(OnLookClick);
        젒.Get(m_playBtn).졶(OnPlayClick);

        for (int i = 1; i <= 2; ++i)
        {
            Transform item = transform.Find("item" + i);
            FightVideoTeamView info = new FightVideoTeamView(item);
            this.m_teamViews[i - 1] = info;
        }
    }

    /// <summary> 查看战况 </summary>
    private void OnLookClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The arguments are positional, and their order must match PanelFightVideoTeamInfo.OnShow:
        // index 0 is the mode name, 1 the map id, 2 the record id and 3 the team array.
        UIManager.PopPanel<PanelFightVideoTeamInfo>(new object[] { m_modeConfigName, m_data.map, m_data.id, m_data.teams,m_data.game_type }, true);
    }

    /// <summary>  播放战况 </summary>
    private void OnPlayClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The played flag is written before the request is sent, but this row's played marker
        // changes only on the next OnSetData.
        int isPlayed = PlayerPrefs.GetInt("fightVideo_" + m_data.id);
        if (isPlayed == 0)
            PlayerPrefs.SetInt("fightVideo_" + m_data.id, 1);
        FightVideoCache.m_isPlaying = true;
        FightVideoCache.m_fightVideoId = m_data.id;
        NetClient.Send(new tos_record_watch_record() { id = m_data.id });
    }

    protected override void OnSetData(object data)
    {
        // Data of any other type returns early and leaves the widgets showing the previous record.
        m_data = data as p_record_history;
        if (m_data == null)
            return;
        int i;
        for (i = 0; i < m_data.teams.Length; i++)
        {
            m_teamViews[i].SetData(m_data.teams[i], m_data.win_camp,m_data.id);
        }

        int isPlayed = PlayerPrefs.GetInt("fightVideo_" + m_data.id);
        m_playedGo.TrySetActive(isPlayed == 1);

        m_modeConfigName = ConfigManager.GetConfig<ConfigGameRule>().GetLineByGameRule(m_data.game_type).Mode_Name;
        m_modeText.text = m_modeConfigName;
        m_playedCountText.text = m_data.watch_times + " View";

        // The time elapsed since m_data.time is truncated to whole seconds before it is formatted.
        m_timeText.text = TimeUtil.FormatTime((int)TimeUtil.GetPassTime(m_data.time).TotalSeconds, 2, false) + " ago";

        m_corpsMatchFlagGo.TrySetActive(false);
    }


}
