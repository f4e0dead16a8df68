/*
 * Builds the end-of-match settlement screen by splitting the settled players into the viewer's
 * camp and the opposing camp, ordering each side by team and rank, and filling one RoleGameInfoBox
 * row per player plus one like box per board entry. UpdateView is the entry point. It reads player
 * records from BattleDataCenter and departed roles from WorldManager.GetLeaveRoles, and it clones
 * the first template box whenever there are more entries than boxes built in the constructor. The
 * static isUpHasTeam map is rebuilt by UpdateView before any row is reset, and
 * RoleGameInfoBox.Reset reads it to mark a row whose row above belongs to the same team. Like
 * counts come in through UpdateRaise and SetUserHasPickLike, and from a seeded timer chain that
 * adds one like per second to randomly picked board entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EvaluateView
{
    GameObject m_view;
    Transform m_rtEffectPanel;
    /// <summary>
    /// Rows for the opposing camp, in display order after sorting; index 0 is the template that
    /// extra rows are cloned from.
    /// </summary>
    List<RoleGameInfoBox> m_enemyGO = new List<RoleGameInfoBox>();
    List<RoleGameInfoBox> m_teamGO = new List<RoleGameInfoBox>();
    /// <summary>
    /// Like boxes; box i shows board_list entry i from the last UpdateView, and surplus boxes are
    /// hidden.
    /// </summary>
    List<RaiseBox> m_raiseBox = new List<RaiseBox>();
    /// <summary>
    /// Keyed by actor id; an entry exists when the row just above in display order has the same
    /// nonzero team id. It is static so RoleGameInfoBox can read it without a reference to this
    /// view.
    /// </summary>
    public static Dictionary<int, bool> isUpHasTeam = new Dictionary<int, bool>();
    public EvaluateView(GameObject go)
    {
        m_view = go;
        // Effect positions used in UpdateView are offsets inside this RaiseInfo child.
        m_rtEffectPanel = m_view.GetComponent<RectTransform>().Find("RaiseInfo");
        // The prefab holds five rows per side. UpdateView clones extra rows from index 0 when
        // needed, so at least the first of each must exist.
        for (int i = 0; i < 5; i++)
        {
            GameObject cell = m_view.transform.Find("EnemyTeamInfo/EnemyInfoBox" + i).gameObject;
            m_enemyGO.Add(new RoleGameInfoBox(cell));

            GameObject teamCell = m_view.transform.Find("MyTeamInfo/MyInfoBox" + i).gameObject;
            m_teamGO.Add(new RoleGameInfoBox(teamCell));

        }
        // The four prefab like boxes start hidden; each is shown by a timer once its effect has
        // played.
        for (int i = 0; i < 4; i++)
        {
            GameObject teamCell = m_view.transform.Find("RaiseInfo/RaiseBox" + i).gameObject;
            m_raiseBox.Add(new RaiseBox(teamCell));
            teamCell.TrySetActive(false);
        }
        // Both team panels get their anchors pinned to the centre of the parent.
        var enemyRect = m_view.transform.Find("EnemyTeamInfo").GetComponent<RectTransform>();
        enemyRect.SetAnchorMax(new Vector2(0.5f, 0.5f));
        enemyRect.SetAnchorMin(new Vector2(0.5f, 0.5f));
        var teamRect = m_view.transform.Find("MyTeamInfo").GetComponent<RectTransform>();
        teamRect.SetAnchorMax(new Vector2(0.5f, 0.5f));
        teamRect.SetAnchorMin(new Vector2(0.5f, 0.5f));
    }

    static float raiseLeft = 110;

    public void Hide()
    {
        if (m_view != null) m_view.TrySetActive(false);
    }

    public void Show()
    {
        if (m_view != null) m_view.TrySetActive(true);
    }

    public bool IsShow()
    {
        return m_view != null && m_view.activeSelf;
    }

    /// <summary>
    /// Dedupes toc.info by actor and sorts players into my camp and enemy camp, adding players from
    /// playerDic who have no settlement entry. It orders both camps, records team adjacency in
    /// isUpHasTeam, fills the role rows, and then lays out the like boxes with staggered effects
    /// and the automatic like schedule.
    /// </summary>
    internal void UpdateView(toc_fight_end_settle toc)
    {
        //先处理可以点赞的，包括重连情况 
        RaiseBox.hasRaise = false;
        // Only the first toc.info entry per actor is kept; later duplicates are dropped.
        var dic = new Dictionary<int, ProtoDefs.SettleInfo>();
        var myCampData = new List<ProtoDefs.SettleInfo>();
        var enemyCampData = new List<ProtoDefs.SettleInfo>();
        //玩家数据排序
        List<ProtoDefs.SettleInfo> dataList = new List<ProtoDefs.SettleInfo>();
        List<int> actorList = new List<int>();
        // Counts kept players whose playerId is 0. This is how many automatic likes get scheduled
        // further down.
        int canUplikeCount = 0;
        for (int i = 0; i < toc.info.Length; i++)
        {
            if (!dic.ContainsKey(toc.info[i].actor))
            {
                dic.Add(toc.info[i].actor, toc.info[i]);
            }
        }
        dataList.AddRange(dic.Values);
        // The value -1 marks the camp as unknown. When not watching, it takes the main role's
        // camp; when watching, the first player found in playerDic decides which camp counts as
        // "my" side.
        int mainCamp = -1;
        int mainTeamId = 0;
        Logger.Log("isWatch {0}", global::졶.WorldManager.singleton.IsWatch());
        if (!global::졶.WorldManager.singleton.IsWatch())
        {
            mainCamp = BattleDataCenter.singleton.mainRoleData.camp;
            mainTeamId = BattleDataCenter.singleton.mainRoleData.teamId;
        }
        for (int i = 0; i < dataList.Count; i++)
        {
            actorList.Add(dataList[i].actor);
            if (BattleDataCenter.singleton.playerDic.ContainsKey(dataList[i].actor))
            {
                if (global::졶.WorldManager.singleton.IsWatch() && mainCamp == -1)
                {
                    mainCamp = BattleDataCenter.singleton.playerDic[dataList[i].actor].camp;
                    mainTeamId = BattleDataCenter.singleton.playerDic[dataList[i].actor].teamId;
                }
                // Players with HeroOtherReaperAvatar.HeroId are left out of both camps and out of
                // canUplikeCount, though they still count as settled in actorList.
                if (BattleDataCenter.singleton.playerDic[dataList[i].actor].heroId != HeroOtherReaperAvatar.HeroId)
                {
                    if (mainCamp == BattleDataCenter.singleton.playerDic[dataList[i].actor].camp)
                    {
                        myCampData.Add(dataList[i]);
                    }
                    else
                    {
                        enemyCampData.Add(dataList[i]);
                    }
                    if (BattleDataCenter.singleton.playerDic[dataList[i].actor].playerId == 0)
                    {
                        canUplikeCount++;
                    }
                }
            }
        }
        Logger.Log("mainCamp {0}", mainCamp);
        if (BattleDataCenter.singleton.mainRoleData != null)
        {
            Logger.Log("BattleDataCenter.singleton.mainRoleData.camp {0}___{1}", BattleDataCenter.singleton.mainRoleData.camp, BattleDataCenter.singleton.mainRoleData.name);
        }
        // Players in playerDic who never appear in the settlement still get a row. They get an
        // empty SettleInfo holding only their actor, so both teams show everyone who joined.
        foreach (long k in BattleDataCenter.singleton.playerDic.Keys)
        {
            // The cast to int is needed because the keys are read as long here while actor ids are
            // int everywhere else.
            if (!actorList.Contains((int)k))
            {
                if (Logger.IsShowLog)
                {
                    Logger.Log("未进战斗的 {0}__{1}", k, BattleDataCenter.singleton.playerDic[k].name);
                }
                var noFightRole = new ProtoDefs.SettleInfo();
                noFightRole.actor = (int)k;
                if (BattleDataCenter.singleton.playerDic[k].heroId != HeroOtherReaperAvatar.HeroId)
                {
                    // This repeats the watch-mode fallback, so the camp is still set when no
                    // settled player was found in playerDic.
                    if (global::졶.WorldManager.singleton.IsWatch() && mainCamp == -1)
                    {
                        mainCamp = BattleDataCenter.singleton.playerDic[k].camp;
                        mainTeamId = BattleDataCenter.singleton.playerDic[k].teamId;
                    }
                    if (mainCamp == BattleDataCenter.singleton.playerDic[k].camp)
                    {
                        myCampData.Add(noFightRole);
                    }
                    else
                    {
                        enemyCampData.Add(noFightRole);
                    }
                }
            }
        }
        // Swaps the main hero's entry into slot 0 rather than shifting, so the old first entry
        // takes the hero's slot. With [A,B,H,C] the result is [H,B,A,C]; SortBoardInfo then
        // reorders the list further.
        for (int i = 0; i < myCampData.Count; i++)
        {
            if (myCampData[i].actor == BattleDataCenter.singleton.heroMainID)
            {
                var temData = myCampData[i];
                myCampData[i] = myCampData[0];
                myCampData[0] = temData;
                break;
            }
        }
        SortBoardInfo(myCampData, true, mainTeamId);
        SortBoardInfo(enemyCampData, false, mainTeamId);
        ProtoDefs.SettleInfo preData = null;
        // Cleared on every call so rows reset below only see adjacency from this match.
        isUpHasTeam.Clear();
        // Compares each row with the one before it. With teams [2,2,0,0,5,5] the second, and the
        // last rows get an entry; rows with team 0 never do.
        for (int i = 0; i < myCampData.Count; i++)
        {
            if (preData != null && GetTeam(myCampData[i]) == GetTeam(preData) && GetTeam(myCampData[i]) != 0)
            {
                isUpHasTeam.Add(myCampData[i].actor, true);
            }
            preData = myCampData[i];
        }
        // preData still holds the last my-camp row here, so the first enemy row is compared
        // against it.
        for (int i = 0; i < enemyCampData.Count; i++)
        {
            if (preData != null && GetTeam(enemyCampData[i]) == GetTeam(preData) && GetTeam(enemyCampData[i]) != 0)
            {
                isUpHasTeam.Add(enemyCampData[i].actor, true);
            }
            preData = enemyCampData[i];
        }
        //处理UI基础数据
        //add box
        if (myCampData.Count > m_teamGO.Count)
        {
            int gap = myCampData.Count - m_teamGO.Count;
            for (int i = 0; i < gap; i++)
            {
                GameObject cell = GameObject.Instantiate<GameObject>(m_teamGO[0].gameObject);
                cell.transform.SetParent(m_teamGO[0].gameObject.transform.parent);
                cell.transform.localScale = m_teamGO[0].transform.localScale;
                m_teamGO.Add(new RoleGameInfoBox(cell));
            }
        }
        // Rows beyond the data, or rows whose actor is missing from playerDic, are reset with
        // null, which blanks them.
        for (int i = 0; i < m_teamGO.Count; i++)
        {
            if (i < myCampData.Count && BattleDataCenter.singleton.playerDic.ContainsKey(myCampData[i].actor))
            {
                m_teamGO[i].Reset(BattleDataCenter.singleton.playerDic[myCampData[i].actor], myCampData[i].teamName);
            }
            else
            {
                m_teamGO[i].Reset(null);
            }
        }

        if (enemyCampData.Count > m_enemyGO.Count)
        {
            int gap = enemyCampData.Count - m_enemyGO.Count;
            for (int i = 0; i < gap; i++)
            {
                GameObject cell = GameObject.Instantiate<GameObject>(m_enemyGO[0].gameObject);
                cell.transform.SetParent(m_enemyGO[0].gameObject.transform.parent);
                cell.transform.localScale = m_enemyGO[0].transform.localScale;
                m_enemyGO.Add(new RoleGameInfoBox(cell));
            }
        }
        // The enemy side also falls back to the departed-role record when the actor is no longer
        // in playerDic.
        for (int i = 0; i < m_enemyGO.Count; i++)
        {
            if (i < enemyCampData.Count && BattleDataCenter.singleton.playerDic.ContainsKey(enemyCampData[i].actor))
            {
                m_enemyGO[i].Reset(BattleDataCenter.singleton.playerDic[enemyCampData[i].actor], enemyCampData[i].teamName);
            }
            else if (i < enemyCampData.Count && global::졶.WorldManager.GetLeaveRoles().ContainsKey(enemyCampData[i].actor))
            {
                m_enemyGO[i].Reset(enemyCampData[i].actor, enemyCampData[i].teamName);
            }
            else
            {
                m_enemyGO[i].Reset(null);
            }
        }
        // Wraps each board entry, and records in namelist the team name from the first toc.info
        // entry with the same actor.
        List<EndBoardInfoData> list = new List<EndBoardInfoData>();
        List<string> namelist = new List<string>();
        for (int i = 0; i < toc.board_list.Length; i++)
        {
            var endBoardInfoData = new EndBoardInfoData();
            endBoardInfoData.info = toc.board_list[i];
            list.Add(endBoardInfoData);
            for (int j = 0; j < toc.info.Length; j++)
            {
                if (toc.board_list[i].actor == toc.info[j].actor)
                {
                    namelist.Add(toc.info[j].teamName);
                    break;
                }
            }
        }
        if (list.Count > 0)
        {
            // Seeds Unity's global Random with toc.rand_seed, so a given seed always yields the
            // same index picks. It picks canUplikeCount indices in [0, count), and repeats are
            // possible. With 6 board entries and canUplikeCount 3, three indices from 0 to 5 are
            // drawn, and addEvaluate starts after 6 seconds, because the delay equals list.Count.
            void Del()
            {
                int count = list.Count;
                UnityEngine.Random.seed = toc.rand_seed;
                var randomList = new List<int>();
                for (int i = 0; i < canUplikeCount; i++)
                {
                    int index = UnityEngine.Random.Range(0, count);
                    randomList.Add(index);
                }
                if (canUplikeCount > 0) TimerManager.SetTimeOut(list.Count, () =>
                {
                    addEvaluate(canUplikeCount, randomList);
                });
            }
            Del();
        }
        //处理赞的功能  自己点不算
        if (list.Count > m_raiseBox.Count)
        {
            int gap = list.Count - m_raiseBox.Count;
            for (int i = 0; i < gap; i++)
            {
                GameObject cell = GameObject.Instantiate<GameObject>(m_raiseBox[0].gameObject);
                cell.transform.SetParent(m_raiseBox[0].gameObject.transform.parent);
                cell.transform.localScale = m_raiseBox[0].transform.localScale;
                m_raiseBox.Add(new RaiseBox(cell));
            }

        }
        else
        {
            for (int i = list.Count; i < m_raiseBox.Count; i++)
            {
                m_raiseBox[i].gameObject.TrySetActive(false);
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (BattleDataCenter.singleton.playerDic.ContainsKey(list[i].info.actor))
            {
                var gp = BattleDataCenter.singleton.playerDic[list[i].info.actor];
                // The effect name is the shared prefix with "01_" and a suffix chosen by isEnemy.
                var effectName = string.Format("{0}01_{1}", "UI4_jiesuanjiemian",
                    gp.isEnemy ? "hong" : "lan");

                // The first two entries play on the upper row at y 90 and the rest on the lower
                // row at y -80. Both rows use x = -210 + column * 420, so index 0 is at -210,
                // index 1 at 210, index 2 at -210, index 3 at 210 and index 4 at 630. Each effect
                // starts i * 0.4 seconds in, and i is passed as the timer argument rather than
                // captured.
                if (i < 2)
                {
                    TimerManager.SetTimeOut(i * 0.4f, (obj) =>
                    {
                        UIEffect.ShowEffect(m_rtEffectPanel, effectName, 0.5f,
                            new Vector3(-210 + (int)obj * 420, 90, 0));
                    }, i);
                }
                else
                {
                    TimerManager.SetTimeOut(i * 0.4f, (obj) =>
                    {
                        UIEffect.ShowEffect(m_rtEffectPanel, effectName, 0.5f,
                            new Vector3(-210 + ((int)obj - 2) * 420, -80, 0));
                    }, i);

                }
                // Each box appears 0.4 seconds after its own effect starts. The box is passed as
                // the timer argument, and it is checked for null before use.
                TimerManager.SetTimeOut(i * 0.4f + 0.4f, (obj) =>
                {
                    RaiseBox box = obj as RaiseBox;
                    if (box != null)
                    {
                        if (box.gameObject != null)
                        {
                            box.gameObject.TrySetActive(true);
                        }
                        box.showBgEffect();
                    }
                }, m_raiseBox[i]);
                // Copies the live player record into the data the like box displays and uses for
                // later UpdateRaise matching by actorId.
                var d = new RaiseData();
                d.playerId = gp.playerId;
                d.actorId = list[i].info.actor;
                d.hero_id = gp.heroId;
                d.name = gp.name;
                d.level = gp.level;
                d.isEnemy = gp.isEnemy;
                d.boardInfo = list[i];
                d.vip_lvl = gp.vip_level;
                d.head_frame_id = gp.head_frame_id;
                m_raiseBox[i].ResetData(d, namelist[i]);
            }
            else if (global::졶.WorldManager.GetLeaveRoles().ContainsKey(list[i].info.actor))
            {
                Logger.Log("you should not enter here");
                m_raiseBox[i].gameObject.TrySetActive(true);
                var v = new RaiseData();
                v.playerId = global::졶.WorldManager.GetLeaveRoles()[list[i].info.actor].playerId;
                v.actorId = list[i].info.actor;
                if (BattleDataCenter.singleton.playerDic.ContainsKey(list[i].info.actor))
                {
                    v.hero_id = BattleDataCenter.singleton.playerDic[list[i].info.actor].heroId;
                }
                v.name = global::졶.WorldManager.GetLeaveRoles()[list[i].info.actor].playerName;
                v.level = global::졶.WorldManager.GetLeaveRoles()[list[i].info.actor].lvl;
                v.boardInfo = list[i];
                m_raiseBox[i].ResetData(v, namelist[i]);
            }
            else
            {
                Logger.Log("you should not enter here: else");
                m_raiseBox[i].gameObject.TrySetActive(false);
            }

        }

    }

    /// <summary>
    /// Applies one automatic like per call and walks randomList from the end. With count 3 it uses
    /// randomList[2], then [1], then [0]. The next call is scheduled one second later, before this
    /// like is applied. The chain stops as soon as PanelRaise is no longer open.
    /// </summary>
    void addEvaluate(int count, List<int> randomList)
    {
        if (!UIManager.IsOpen<PanelRaise>()) return;
        var index = randomList[count - 1];
        count--;
        if (count > 0)
            TimerManager.SetTimeOut(1, () =>
            {
                addEvaluate(count, randomList);
            });
        if (m_raiseBox[index].raiseData != null)
            m_raiseBox[index].UpdateRaiseCount(1);
        else
        {
            Logger.Error($"ai addEvaluate raiseData null, index={index}");
        }
    }


    /// <summary>
    /// Looks up the team id in live players first, then in departed roles, and returns 0 when
    /// neither knows the actor. Callers treat 0 as no team.
    /// </summary>
    private int GetTeam(ProtoDefs.SettleInfo info)
    {
        if (BattleDataCenter.singleton.playerDic.ContainsKey(info.actor))
        {
            return BattleDataCenter.singleton.playerDic[info.actor].teamId;
        }
        if (global::졶.WorldManager.GetLeaveRoles().ContainsKey(info.actor))
        {
            return global::졶.WorldManager.GetLeaveRoles()[info.actor].teamId;
        }
        return 0;
    }

    /// <summary>
    /// Reorders the list in place. For each position i, it scans j from i onward and swaps whenever
    /// entry j should come first, so position i ends up holding the best remaining entry. The enemy
    /// side ends up in ascending team id, with ties broken by ascending rank. On my side, entries
    /// of mainTeam are pulled to the front and keep their relative order, because nothing is
    /// compared once position i holds a mainTeam entry. The other teams follow by team id and rank.
    /// With teams [3,1,2] and mainTeam 2, the result is [2,1,3].
    /// </summary>
    void SortBoardInfo(List<ProtoDefs.SettleInfo> info, bool isMy, int mainTeam)
    {
        for (int i = 0; i < info.Count; i++)
        {
            for (int j = i; j < info.Count; j++)
            {
                if (isMy)
                {
                    if (GetTeam(info[i]) != mainTeam)
                    {
                        if (GetTeam(info[j]) == mainTeam)
                        {
                            var tem = info[i];
                            info[i] = info[j];
                            info[j] = tem;
                        }
                        else
                        {
                            if (GetTeam(info[i]) > GetTeam(info[j]))
                            {
                                var tem = info[i];
                                info[i] = info[j];
                                info[j] = tem;
                            }
                            else
                            {
                                if (GetTeam(info[i]) == GetTeam(info[j]))
                                {
                                    if (info[i].rank > info[j].rank)
                                    {
                                        var tem = info[i];
                                        info[i] = info[j];
                                        info[j] = tem;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (GetTeam(info[i]) > GetTeam(info[j]))
                    {
                        var tem = info[i];
                        info[i] = info[j];
                        info[j] = tem;
                    }
                    else
                    {
                        if (GetTeam(info[i]) == GetTeam(info[j]))
                        {
                            if (info[i].rank > info[j].rank)
                            {
                                var tem = info[i];
                                info[i] = info[j];
                                info[j] = tem;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Adds count to every like box whose data carries this actor id. Boxes with no data yet are
    /// skipped.
    /// </summary>
    public void UpdateRaise(int actorId, int count)
    {
        Logger.Log("UpdateRaise的actorId: {0}, count: {1}", actorId, count);
        for (int i = 0; i < m_raiseBox.Count; i++)
        {
            if (m_raiseBox[i].raiseData != null && m_raiseBox[i].raiseData.actorId == actorId)
                m_raiseBox[i].UpdateRaiseCount(count);
        }
    }

    /// <summary>
    /// Hides the like button on every filled box except the one belonging to actorId.
    /// </summary>
    public void SetUserHasPickLike(int actorId)
    {
        for (int i = 0; i < m_raiseBox.Count; i++)
        {
            if (m_raiseBox[i].raiseData != null && m_raiseBox[i].raiseData.actorId != actorId)
                m_raiseBox[i].hideLikeButton();
        }
    }
}

/// <summary>
/// One player row on the settlement screen, showing avatar, head frame, level, name, VIP badge,
/// team-adjacency marker and friend relation icon.
/// </summary>
public class RoleGameInfoBox : BaseGO
{
    Image mHeadIcon;
    GameObject mLevelBg;
    Text mLevelTxt;
    Text mNameLbl;
    Color mStartColor;
    GameRoleData mGameRole;
    GameObject mGoUpHasTeam;
    Text mTeamNameLbl;

    Image mHeadBorder;
    public GameObject m_vip;
    public Text m_viplevel;
    public Image relation;

    public RoleGameInfoBox(GameObject go) : base(go)
    {

    }

    /// <summary>
    /// Finds child widgets by fixed paths under this row, and keeps the prefab name colour so Reset
    /// can restore it after highlighting.
    /// </summary>
    protected override void Init()
    {
        mHeadIcon = transform.Find("HeadBg/HeadBorder/HeadMask/HeadIcon").GetComponent<Image>();
        mHeadBorder = transform.Find("HeadBg/HeadBorder").GetComponent<Image>();
        m_vip = transform.Find("HeadBg/HeadBorder/vip").gameObject;
        m_viplevel = transform.Find("HeadBg/HeadBorder/vip/Text").GetComponent<Text>();
        mLevelBg = transform.Find("HeadBg/HeadBorder/LevelBg").gameObject;
        mLevelTxt = transform.Find("HeadBg/HeadBorder/LevelBg/Level").GetComponent<Text>();
        mNameLbl = transform.Find("NickName").GetComponent<Text>();
        mStartColor = mNameLbl.color;
        mTeamNameLbl = transform.Find("txt_corps_name").GetComponent<Text>();
        relation = transform.Find("relation").GetComponent<Image>();
        // The same-team marker is optional in the prefab; mGoUpHasTeam stays null when the child
        // is missing.
        var goUpHasTeam = transform.Find("Go_UpHasTeam");
        if (goUpHasTeam != null)
        {
            mGoUpHasTeam = goUpHasTeam.gameObject;
        }
        mHeadIcon.Get().AddClick(OnHeadIconClick);
    }

    /// <summary>
    /// Chooses the popup items. Another player who is not yet in recordId gets Report. Another
    /// player already in recordId gets Reported. The local player, whose playerId equals
    /// GlobalData.playerUid, gets neither.
    /// </summary>
    void OnHeadIconClick(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        var pos = gameObject.transform.position;
        if (mGameRole.playerId != GlobalData.playerUid && !(PlayerInfoRelationship.otherIns != null && PlayerInfoRelationship.otherIns.recordId.Contains(mGameRole.name)))
        {
            PopMenu.ShowPopMenu(mGameRole.playerId, mGameRole.name, gameObject.transform.position, PopMenuItem.LookCareer, PopMenuItem.AddFriend, PopMenuItem.Report);
        }
        else if (PlayerInfoRelationship.otherIns != null && PlayerInfoRelationship.otherIns.recordId.Contains(mGameRole.name) && mGameRole.playerId != GlobalData.playerUid)
        {
            PopMenu.ShowPopMenu(mGameRole.playerId, mGameRole.name, gameObject.transform.position, PopMenuItem.LookCareer, PopMenuItem.AddFriend, PopMenuItem.Reported);
        }
        else
        {
            PopMenu.ShowPopMenu(mGameRole.playerId, mGameRole.name, gameObject.transform.position, PopMenuItem.LookCareer, PopMenuItem.AddFriend);
        }
    }

    /// <summary>
    /// Fills the row from a live role record, or blanks it when roleData is null. In either case
    /// the relation icon is hidden first and is shown again only when a friend record exists.
    /// </summary>
    public void Reset(GameRoleData roleData, string corpsName = "")
    {
        mGameRole = roleData;
        if (mGameRole != null)
        {
            mLevelBg.TrySetActive(true);
            mNameLbl.gameObject.TrySetActive(true);
            mHeadIcon.gameObject.TrySetActive(true);
            mTeamNameLbl.gameObject.TrySetActive(false);
            mLevelTxt.text = mGameRole.level.ToString();
            mNameLbl.text = mGameRole.name;
            // Only outside watch mode is the local player's own name tinted with the highlight
            // colour; every other name gets the prefab colour back.
            if (!global::졶.WorldManager.singleton.IsWatch() && mGameRole.playerId == BattleDataCenter.singleton.mainRoleData.playerId)
            {
                mNameLbl.color = new Color(0.973f, 0.58f, 0.11f);
            }
            else
            {
                mNameLbl.color = mStartColor;
            }
            // A heroId of 0 shows the generic unchosen sprite instead of a hero icon from
            // ConfigHero.
            if (roleData.heroId == 0)
            {
                mHeadIcon.SetSprite(ResourceManager.LoadSprite("Raise", "Unchoose"), "");
            }
            else
            {
                var config = ConfigManager.GetConfig<ConfigHero>().GetLine(roleData.heroId);
                mHeadIcon.SetSprite(ResourceManager.LoadSprite("Role", config.Icon), "");
            }
            // isUpHasTeam is keyed by actor id, and the role's uid is cast to int to look it up.
            mGoUpHasTeam.TrySetActive(EvaluateView.isUpHasTeam.ContainsKey((int)roleData.uid));
            var headFrame = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(mGameRole.head_frame_id);
            mHeadBorder.SetSprite(ResourceManager.LoadSprite("Common2", headFrame.Icon), "");
            m_vip.TrySetActive(mGameRole.vip_level != 0);
            m_viplevel.text = mGameRole.vip_level.ToString();
            mTeamNameLbl.text = corpsName;
        }
        else
        {
            mLevelBg.TrySetActive(false);
            mNameLbl.gameObject.TrySetActive(false);
            mHeadIcon.gameObject.TrySetActive(false);
            mGoUpHasTeam.TrySetActive(false);
            m_vip.TrySetActive(false);
            mTeamNameLbl.gameObject.TrySetActive(false);
            // A blank row falls back to the default frame sprite so no previous player's frame
            // stays visible.
            mHeadBorder.SetSprite(ResourceManager.LoadSprite("Common2", "kuang"), "");
        }
        relation.gameObject.TrySetActive(false);
        if (mGameRole != null)
        {
            var friendInfo = BattleDataCenter.singleton.GetShowFriend(mGameRole.playerId);
            if (friendInfo != null)
            {
                var closeFriendLine = ConfigManager.GetConfig<ConfigCloseFriend>().GetCurrentLine(friendInfo.relation_id, friendInfo.value);
                relation.gameObject.TrySetActive(true);
                relation.SetSprite(ResourceManager.LoadSprite("Icon", closeFriendLine.Icon), "");
                relation.SetNativeSize();
            }
        }
    }

    /// <summary>
    /// Fills the row for a player who left the match, taking level, name, hero icon and head frame
    /// from the leave-role record for actorId. Other widgets are hidden when that record is
    /// missing.
    /// </summary>
    public void Reset(int actorId, string corpsName)
    {
        m_vip.TrySetActive(false);
        mHeadBorder.SetSprite(ResourceManager.LoadSprite("Common2", "kuang"), "");
        if (global::졶.WorldManager.GetLeaveRoles().ContainsKey(actorId))
        {
            mLevelBg.TrySetActive(true);
            mNameLbl.gameObject.TrySetActive(true);
            mHeadIcon.gameObject.TrySetActive(true);
            mTeamNameLbl.gameObject.TrySetActive(false);
            mLevelTxt.text = global::졶.WorldManager.GetLeaveRoles()[actorId].lvl.ToString();
            mNameLbl.text = global::졶.WorldManager.GetLeaveRoles()[actorId].playerName.ToString();
            mHeadIcon.SetSprite(ResourceManager.LoadSprite("Role", global::졶.WorldManager.GetLeaveRoles()[actorId].heroIcon), "");
            var headFrame = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(global::졶.WorldManager.GetLeaveRoles()[actorId].head_frame_id);
            mHeadBorder.SetSprite(ResourceManager.LoadSprite("Common2", headFrame.Icon), "");
            m_vip.TrySetActive(mGameRole.vip_level != 0);
            m_viplevel.text = mGameRole.vip_level.ToString();

            mTeamNameLbl.text = corpsName;
        }
        else
        {
            mLevelBg.TrySetActive(false);
            mNameLbl.gameObject.TrySetActive(false);
            mHeadIcon.gameObject.TrySetActive(false);
            mTeamNameLbl.gameObject.TrySetActive(false);
        }
    }
}
