/*
 * Builds and drives end-of-match result UI and the match-search panel. PersonalDataView binds a
 * prefab's text, image and button children once in its constructor. UpdateView then fills the
 * player's stats, medals and hero-degree grid from the settlement message. SettleBoardView fills
 * the exp, gold and score rewards, animates the exp bar and resets the grid's scroll position.
 * PanelSearchGame shows elapsed matching time while a GameLoading fade loop cycles over its child
 * images, and it stops that loop when hidden or destroyed. HeroDegree and RaiseData are plain
 * records; RaiseData reports MVP status through its board info.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Not a MonoBehaviour: it holds references into an existing hierarchy, and its exp-bar refresh
/// runs only between Show and Hide.
/// </summary>
public class PersonalDataView
{
    Text MyExpAddText;
    Text MyNameText;
    Text MyExpWeekText;
    Image MyExpProg;
    Image MyhHeadIcon;
    Text MyLevelText;
    Text MyExpCurrentText;

    Text MyGoldAddText;
    Text MyGoldWeekText;
    Text MyScoreText;
    Text MyScoreNameText;
    Text MyRuneText;
    GameObject MyScoreObj;
    GameObject MyRuneObj;
    RankLevel m_RankLevel;

    Text md1;
    Text md2;
    Text md3;
    Text md4;
    Text md5;
    Text md6;

    Image[] medal;

    DataGrid m_dataGrid;
    Button btnLeft;
    Button btnRight;
    /// <summary>
    /// Left unused here; scrolling position is derived from m_nDataLength instead.
    /// </summary>
    int m_nCurScrollidx;
    /// <summary>
    /// Static, so every instance shares one list; the constructor replaces it with an empty list
    /// each time a view is built.
    /// </summary>
    public static List<HeroDegree> listHero = new List<HeroDegree>();
    GameObject newbie_title;
    GameObject md2_lock;
    GameObject md6_title;
    GameObject md6_lock;
    /// <summary>
    /// Count of active grid children from the last UpdateScrollView; OnBtnScroll reads it to
    /// compute both scroll positions.
    /// </summary>
    int m_nDataLength;
    GameObject newPersonalData;

    /// <summary>
    /// Every Find path must exist under tr, because each result is dereferenced at once with
    /// GetComponent or gameObject.
    /// </summary>
    public PersonalDataView(Transform tr)
    {
        newPersonalData = tr.gameObject;
        Transform trTmp = tr;
        listHero = new List<HeroDegree>();
        tr = trTmp.Find("View/Center/Exp/Lab_AddExp");
        MyExpAddText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Exp/Lab_Name");
        MyNameText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Exp/Lab_WeekExp");
        MyExpWeekText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Exp/Lab_CurrentExp");
        MyExpCurrentText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Exp/ExpBg/ExpUp");
        MyExpProg = tr.GetComponent<Image>();

        tr = trTmp.Find("View/Center/Exp/HeadBg/HeadBorder/HeadMask/HeadIcon");
        MyhHeadIcon = tr.GetComponent<Image>();

        tr = trTmp.Find("View/Center/Exp/HeadBg/HeadBorder/LevelBg/Level");
        MyLevelText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Gold/Lab_AddGold");
        MyGoldAddText = tr.GetComponent<Text>();
        tr = trTmp.Find("View/Center/Gold/Lab_WeekGold");
        MyGoldWeekText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Score/Lab_Score");
        MyScoreText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Score/Lab_ScoreName");
        MyScoreNameText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Score");
        MyScoreObj = tr.gameObject;
        tr = trTmp.Find("View/Center/Rune/Lab_AddRune");
        MyRuneText = tr.GetComponent<Text>();

        tr = trTmp.Find("View/Center/Rune");
        MyRuneObj = tr.gameObject;

        // The rank widget lives on the Score group, so it is shown and hidden together with
        // MyScoreObj.
        m_RankLevel = MyScoreObj.AddComponent<RankLevel>();
        m_RankLevel.Init();

        //排名说明
        tr = trTmp.Find("PersonalButtom/md1/Lab_1");
        md1 = tr.GetComponent<Text>();

        tr = trTmp.Find("PersonalButtom/md2/Lab_1");
        md2 = tr.GetComponent<Text>();

        tr = trTmp.Find("PersonalButtom/md3/Lab_1");
        md3 = tr.GetComponent<Text>();

        tr = trTmp.Find("PersonalButtom/md4/Lab_1");
        md4 = tr.GetComponent<Text>();

        tr = trTmp.Find("PersonalButtom/md5/Lab_1");
        md5 = tr.GetComponent<Text>();

        tr = trTmp.Find("PersonalButtom/md6/Lab_1");
        md6 = tr.GetComponent<Text>();

        medal = new Image[6];

        // Each medal image sits under an md0 parent; the parent is hidden here, and UpdateView
        // re-enables it only when a medal is earned.
        for (int i = 0; i < 6; ++i)
        {
            tr = trTmp.Find("PersonalButtom/md" + (i+1).ToString() + "/md0/md0");
            medal[i] = tr.GetComponent<Image>();
            tr = medal[i].transform.parent;
            ExtendFuncHelper.TrySetActive(tr.gameObject, false);
        }

        tr = trTmp.Find("View/Center");


        // The grid is attached to View/Center itself, and the Degree child is the template it
        // clones through ItemHeroDegree for each data entry.
        m_dataGrid = tr.gameObject.AddComponent<DataGrid>();
        tr = trTmp.Find("View/Center/Degree");
        m_dataGrid.SetItemRender(tr.gameObject, typeof(ItemHeroDegree));

        tr = trTmp.Find("PersonalButtom/btnPrev");
        btnLeft = tr.GetComponent<Button>();
        // Both buttons share one handler, and OnBtnScroll tells them apart by comparing the sender
        // with btnLeft.
        UGUIClickHandler.Get(btnLeft.gameObject).onPointerClick += OnBtnScroll;
        tr = trTmp.Find("PersonalButtom/btnNext");
        btnRight = tr.GetComponent<Button>();
        UGUIClickHandler.Get(btnRight.gameObject).onPointerClick += OnBtnScroll;

        ExtendFuncHelper.TrySetActive(btnLeft.gameObject, false);
        ExtendFuncHelper.TrySetActive(btnRight.gameObject, false);

        newbie_title = trTmp.Find("PersonalButtom/md2_Label").gameObject;
        md2_lock = trTmp.Find("PersonalButtom/md2").gameObject;

        md6_title = trTmp.Find("PersonalButtom/md6_Label").gameObject;
        md6_lock = trTmp.Find("PersonalButtom/md6").gameObject;
    }

    public void Show()
    {
        // Registered here and removed in Hide, so exp-bar updates from "mainplayer_info_change"
        // reach this view only while it is shown.
        GameDispatcher.AddEventListener("mainplayer_info_change", OnRaiseInfoChange);
        ExtendFuncHelper.TrySetActive(newPersonalData, true);
        // In TeamPVP the newbie (md2) and md6 groups are hidden; nothing in this class shows them
        // again.
        if (global::졶.WorldManager.singleton.GetRuleModel() == RuleModel.TeamPVP)
        {
            ExtendFuncHelper.TrySetActive(newbie_title, false);
            ExtendFuncHelper.TrySetActive(md2_lock, false);
            ExtendFuncHelper.TrySetActive(md6_title, false);
            ExtendFuncHelper.TrySetActive(md6_lock, false);
        }
    }

    public void Hide()
    {
        GameDispatcher.RemoveEventListener("mainplayer_info_change", OnRaiseInfoChange);
        ExtendFuncHelper.TrySetActive(newPersonalData, false);
    }

    public bool IsShow()
    {
        // Uses Unity's object truth test, so a destroyed GameObject counts as not shown rather
        // than throwing.
        return newPersonalData && newPersonalData.activeSelf;
    }

    internal void UpdateView(toc_fight_end_settle toc, List<ProtoDefs.SettleInfo> myHero)
    {
        MyNameText.text = BattleDataCenter.singleton.mainRoleData.name;
        MyLevelText.text = BattleDataCenter.singleton.mainRoleData.level.ToString();

        ProtoDefs.SettleInfo myFighigInfo = null;
        // No break: if several entries carry the player's uid, the last one wins.
        foreach (var settel in toc.info)
        {
            if (settel.player_id == BattleDataCenter.singleton.mainRoleData.uid)
            {
                myFighigInfo = settel;
            }
        }

        // A heroId of 0 leaves the head icon unchanged.
        if (BattleDataCenter.singleton.mainRoleData.heroId != 0)
        {
            ExtendFuncHelper.SetSprite(MyhHeadIcon,
            ResourceManager.LoadSprite("Role", SGlobalConfig.hero.GetLine(BattleDataCenter.singleton.mainRoleData.heroId).Icon));
        }

        // Returning here leaves the stat labels, hero-degree grid and medals as they were from any
        // earlier call.
        if (null == myFighigInfo)
        {
            Logger.Log("toc_fight_end_settle myinfo is null. uid = {0}", BattleDataCenter.singleton.mainRoleData.uid);
            return;
        }
        md1.text = myFighigInfo.score.ToString();
        md2.text = myFighigInfo.newbie.ToString();
        md3.text = myFighigInfo.head_kills.ToString();
        md4.text = myFighigInfo.tower.ToString();
        md5.text = myFighigInfo.headed.ToString();
        md6.text = TimeUtil.FormatTime((int)myFighigInfo.used_seconds);

        //英雄修养
        HeroDegree[] heroDegrees = new HeroDegree[myHero.Count];
        int index = 0;
        for (int i = 0; i < myHero.Count; ++i)
        {
            HeroDegree hd = new HeroDegree()
            {
                heroId = myHero[i].hero_id,
                addDegree = myHero[i].add_degree,
                currentDegree = myHero[i].current_degree + myHero[i].add_degree
            };
            if (myHero[i].add_degree > 0)
            {
                heroDegrees[index] = hd;
                index++;
            }
        }
        m_dataGrid.Data = heroDegrees;
        //英雄修养提升
        index = 0;
        // Pops the level-up panel only when listHero already holds entries; this method adds none
        // itself.
        if (listHero.Count > 0)
        {
            UIManager.PopPanel<PanelDegreeLevelUp>(new object[] { listHero.ToArray() }, true);
        }

        // This >= 3 rule is provisional: SettleBoardView and UpdateScrollView set the same buttons
        // again afterwards.
        if (m_dataGrid.Data != null)
        {
            btnLeft.gameObject.SetActive(m_dataGrid.Data.Length >= 3);
            btnRight.gameObject.SetActive(m_dataGrid.Data.Length >= 3);
        }
        // A medal appears only for ranks 1 to 3 with a non-zero stat. The sprite name is the
        // category prefix plus the rank, e.g. prefix index 0 with score_rank 2 gives the prefix
        // followed by "2". medal[2] (head kills) is never enabled here.
        if (myFighigInfo.score_rank <= 3 && myFighigInfo.score != 0)
        {
            ExtendFuncHelper.TrySetActive(medal[0].transform.parent.gameObject, true);

            ExtendFuncHelper.SetSprite(medal[0],
                ResourceManager.LoadSprite("Raise", PanelSBattle.m_medalname[0] + myFighigInfo.score_rank.ToString()));
        }
        else
        {
            ExtendFuncHelper.TrySetActive(medal[0].transform.parent.gameObject, false);
        }

        if (myFighigInfo.newbie_rank <= 3 && myFighigInfo.newbie != 0)
        {
            ExtendFuncHelper.TrySetActive(medal[1].transform.parent.gameObject, true);

            ExtendFuncHelper.SetSprite(medal[1],
                ResourceManager.LoadSprite("Raise", PanelSBattle.m_medalname[1] + myFighigInfo.newbie_rank.ToString()));
        }
        else
        {
            ExtendFuncHelper.TrySetActive(medal[1].transform.parent.gameObject, false);
        }

        // Time uses slot medal[5] but prefix m_medalname[2], so slot and prefix indices differ for
        // this category.
        if (myFighigInfo.used_seconds_rank <= 3 && myFighigInfo.used_seconds != 0)
        {
            ExtendFuncHelper.TrySetActive(medal[5].transform.parent.gameObject, true);
            ExtendFuncHelper.SetSprite(medal[5],
                ResourceManager.LoadSprite("Raise", PanelSBattle.m_medalname[2] + myFighigInfo.used_seconds_rank.ToString()));
        }
        else
        {
            ExtendFuncHelper.TrySetActive(medal[5].transform.parent.gameObject, false);
        }

        if (myFighigInfo.tower_rank <= 3 && myFighigInfo.tower != 0)
        {
            ExtendFuncHelper.TrySetActive(medal[3].transform.parent.gameObject, true);
            ExtendFuncHelper.SetSprite(medal[3],
                ResourceManager.LoadSprite("Raise", PanelSBattle.m_medalname[3] + myFighigInfo.tower_rank.ToString()));
        }
        else
        {
            ExtendFuncHelper.TrySetActive(medal[3].transform.parent.gameObject, false);
        }

        if (myFighigInfo.headed_rank <= 3 && myFighigInfo.headed != 0)
        {
            ExtendFuncHelper.TrySetActive(medal[4].transform.parent.gameObject, true);

            ExtendFuncHelper.SetSprite(medal[4],
                ResourceManager.LoadSprite("Raise", PanelSBattle.m_medalname[4] + myFighigInfo.headed_rank.ToString()));
        }
        else
        {
            ExtendFuncHelper.TrySetActive(medal[4].transform.parent.gameObject, false);
        }
    }

    /// <summary>
    /// A null reward skips every reward label and the exp animation, but UpdateScrollView still
    /// runs.
    /// </summary>
    internal void SettleBoardView(toc_fight_end_settle_reward reward)
    {
        if (reward != null)
        {
            MyExpAddText.text = "+" + reward.add_exp.ToString();
            // The weekly exp cap is read straight from config. The coin cap below adds the VIP
            // level's WeekCoinAdd to the base config value.
            MyExpWeekText.text = reward.week_exp.ToString() + "/" + ConfigManager.GetConfig<ConfigMisc>().GetLine("week_added_exp_max").ValueInt;
            MyGoldAddText.text = "+" + reward.add_coin.ToString();
            var vipLine = ConfigManager.GetConfig<ConfigCreditLimit>().GetLimitLine(PlayerSystem.roleData.vip_level);
            int limitCoin = ConfigMisc.GetInt("week_added_coin_max") + vipLine.WeekCoinAdd;
            MyGoldWeekText.text = reward.week_coin.ToString() + "/" + limitCoin;
            // The string concatenations yield "match#4" and "match#10"; only these fight types
            // show the score block, and the rune block stays hidden in every case.
            if (global::졶.WorldManager.singleton.GetFightType() == "match#" + 4 || global::졶.WorldManager.singleton.GetFightType() == "match#" + 10)
            {
               ExtendFuncHelper.TrySetActive(MyScoreObj, true);
               ExtendFuncHelper.TrySetActive(MyRuneObj, false);
               // Rank and title use the new total. Example: honor_old 1200 and honor2add -15 show
               // the rank for 1185, with text "1200" followed by a red "-15"; a gain of 20 would
               // show a yellow "+20".
               m_RankLevel.Show(reward.honor_old + reward.honor2add);
               TDScoreTitle titleCfg = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(reward.honor_old + reward.honor2add);
               MyScoreText.text = reward.honor_old.ToString() + (reward.honor2add >= 0 ? string.Format("<color='#FFE300'>+{0}</color>", reward.honor2add)
                  : string.Format("<color='#FF0000'>{0}</color>", reward.honor2add));
               MyScoreNameText.text = titleCfg.Name;

               // For these match types, two or more entries are enough to show both scroll
               // buttons, until UpdateScrollView decides again.
               if (m_dataGrid.Data != null)
               {
                   btnLeft.gameObject.SetActive(m_dataGrid.Data.Length >= 2);
                   btnRight.gameObject.SetActive(m_dataGrid.Data.Length >= 2);
               }

               MyRuneText.text = "+" + reward.add_runechip.ToString();
            }
            else
            {
                ExtendFuncHelper.TrySetActive(MyScoreObj, false);
                ExtendFuncHelper.TrySetActive(MyRuneObj, false);
            }
            // Called directly as well as through the event, so the exp bar animates as soon as the
            // rewards arrive.
            OnRaiseInfoChange();
        }
        UpdateScrollView();
    }

    void OnRaiseInfoChange()
    {
        // Skips all work while the view is inactive, which also avoids starting tweens on a hidden
        // bar.
        if (newPersonalData == null || !newPersonalData.activeInHierarchy)
        {
            return;
        }
        ConfigRoleLevel configRole = ConfigManager.GetConfig<ConfigRoleLevel>();

        // Lines for level + 1 give the exp needed to reach the next level. At a level with no
        // following config line, the current level's own line is used instead.
        ConfigRoleLevelLine lastLine = configRole.GetLine(PanelRaise.cache_old_lvl + 1);
        if (lastLine == null)
        {
            lastLine = configRole.GetLine(PanelRaise.cache_old_lvl);
        }

        ConfigRoleLevelLine nextLine = configRole.GetLine(PlayerSystem.roleData.level + 1);
        if (nextLine == null)
        {
            nextLine = configRole.GetLine(PlayerSystem.roleData.level);
        }


        // The bar jumps to the final value first; the tweens below then replay the motion from the
        // cached old exp.
        MyExpCurrentText.text = PlayerSystem.roleData.exp + "/" + nextLine.NeedExp;
        MyExpProg.fillAmount = (float)PlayerSystem.roleData.exp / (float)nextLine.NeedExp;
        MyLevelText.text = PlayerSystem.roleData.level.ToString();

        float lastPercent = (float)PanelRaise.cache_old_exp / (float)lastLine.NeedExp;
        // A zero requirement would make the division above non-finite, so the start point is
        // forced to 0.
        if (lastLine.NeedExp == 0)
        {
            lastPercent = 0;
        }
        float curPercent = (float)PlayerSystem.roleData.exp / (float)nextLine.NeedExp;
        // Used as a duration in seconds, not as a fill value: DOTween.To takes getter, setter, end
        // value, duration.
        float tarPercent = 1;
        if (PanelRaise.cache_old_lvl == PlayerSystem.roleData.level)
        {
            // Same level: a single 1-second tween from the old fraction to the current one.
            DOTween.To(() => lastPercent, (value) =>
            {
                lastPercent = value;
                MyExpProg.fillAmount = lastPercent;
            }, curPercent, tarPercent).OnComplete(() =>
            {

            });
        }
        else
        {
            // On a level change the second splits in proportion to distance. Example: last 0.6 and
            // current 0.3 give 0.4 / 0.7 ≈ 0.571 s to fill to 1, then ≈ 0.429 s from 0 to 0.3.
            float tarLast = tarPercent * (1 - lastPercent) / (1 - lastPercent + curPercent);
            DOTween.To(() => lastPercent, (value) =>
            {
                lastPercent = value;
                MyExpProg.fillAmount = lastPercent;
            }, 1, tarLast).OnComplete(() =>
            {
                // The second leg restarts from an empty bar, and the level-up effect plays on the
                // Tip layer for 2 seconds after it ends.
                DOTween.To(() => 0f, (value) =>
                {
                    lastPercent = value;
                    MyExpProg.fillAmount = lastPercent;
                }, curPercent, tarPercent - tarLast).OnComplete(() =>
                {
                    UIEffect.ShowEffect(UIManager.GetLayer(LayerType.Tip), "UI4_shengji_chibang", 2f);
                });
            });
        }
    }

    /// <summary>
    /// 右侧界面
    /// </summary>
    private void OnBtnScroll(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Left scrolls back to the start offset and right to the offset 760 lower, so exactly one
        // button stays visible. Example: 6 items give x = 190 for left and -570 for right.
        bool LR = go == btnLeft.gameObject;
        var rt = m_dataGrid.GetComponent<RectTransform>();
        if (LR)
        {
            ExtendFuncHelper.TrySetActive(btnLeft.gameObject, false);
            ExtendFuncHelper.TrySetActive(btnRight.gameObject, true);
            rt.anchoredPosition = new Vector3((m_nDataLength - 4) * 95, rt.anchoredPosition.y);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(btnLeft.gameObject, true);
            ExtendFuncHelper.TrySetActive(btnRight.gameObject, false);
            rt.anchoredPosition = new Vector3((m_nDataLength - 4) * 95 - 760, rt.anchoredPosition.y);
        }
        
    }

    /// <summary>
    /// Counts only active children of the grid, so pooled but hidden item renders are ignored. This
    /// overrides the button state set in UpdateView and SettleBoardView.
    /// </summary>
    public void UpdateScrollView()
    {
        m_nDataLength = 0;
        var tr = m_dataGrid.transform;
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).gameObject.activeSelf)
            {
                m_nDataLength++;
            }
        }

        RectTransform rt = m_dataGrid.GetComponent<RectTransform>();
        // More than four items: the grid moves to its start offset, e.g. 6 items give x = (6 - 4)
        // * 95 = 190, and only the right button shows. Four or fewer hide both buttons.
        if (m_nDataLength > 4)
        {
            rt.anchoredPosition = new Vector3((m_nDataLength - 4) * 95, rt.anchoredPosition.y);
            btnLeft.gameObject.SetActive(false);
            btnRight.gameObject.SetActive(true);
        }
        else
        {
            btnLeft.gameObject.SetActive(false);
            btnRight.gameObject.SetActive(false);
        }
        
    }

}

/// <summary>
/// 基础等级
/// </summary>
public class HeroDegree
{
    public int heroId;
    public int addDegree;
    /// <summary>
    /// Not filled by PersonalDataView, which sets only heroId, addDegree and currentDegree.
    /// </summary>
    public int playerLevel;
    public int currentDegree;

    public string degreeName;   //英雄基础等级名称
    public string degreeIcon;   //英雄当前基础等级图标
    public string heroName;
}

public class RaiseData
{
    public int actorId;
    public long playerId;
    public int level;
    public string name;
    public float dataValue;
    public string dataName;
    public float dataValue2;
    public bool raiseUp;
    public int raiseCount;
    public int hero_id;
    public bool isEnemy;
    public int vip_lvl;
    public int head_frame_id;

    public EndBoardInfoData boardInfo;

    public RaiseData()
    {
    }

    /// <summary>
    /// Leaves vip_lvl and head_frame_id at their defaults; callers set those fields directly.
    /// </summary>
    public RaiseData(int actorId, long playerId, int level, string name, float dataValue, string dataName, float dataValue2, bool raiseUp, int raiseCount, int hero_id, bool isEnemy, EndBoardInfoData boardInfo)
    {
        this.actorId = actorId;
        this.playerId = playerId;
        this.level = level;
        this.name = name;
        this.dataValue = dataValue;
        this.dataValue2 = dataValue2;
        this.dataName = dataName;
        this.raiseUp = raiseUp;
        this.raiseCount = raiseCount;
        this.hero_id = hero_id;
        this.isEnemy = isEnemy;
        this.boardInfo = boardInfo;
    }

    /// <summary>
    /// False when there is no board info or when the board info does not report MVP.
    /// </summary>
    public bool isMvp()
    {
        if (boardInfo == null)
        {
            return false;
        }
        if (!boardInfo.isMvp())
        {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Holds every direct child that has an Image. Each step fades one of them over 0.2 s, and each
/// step's completion starts the next, forming a loop.
/// </summary>
public class GameLoading : BaseGO
{
    private List<Image> m_ImgTagList;
    private Tweener m_ShowTweener;
    private int m_TagCount;

    public GameLoading(GameObject go) : base(go)
    {
        m_ImgTagList = new List<Image>();
        for (int ntagNum = 0; ntagNum < go.transform.childCount; ntagNum++)
        {
            Image ImgTag = go.transform.GetChild(ntagNum).GetComponent<Image>();
            if (ImgTag != null)
            {
                m_ImgTagList.Add(ImgTag);
            }
        }

        // Indices 0 to Count - 1 fade images in, and Count to 2 * Count - 1 fade the same images
        // out. Example: 3 images run fade in 0, 1, 2, then fade out 0, 1, 2, then repeat.
        m_TagCount = 2 * m_ImgTagList.Count;

        // Starts with every tag fully transparent, so the first pass visibly fades them in.
        Reset();
    }

    public void StartLoading()
    {
        // Stopping first keeps a second completion chain from running alongside an existing one.
        StopLoading(false);
        ShowTagAt(0);
    }

    /// <summary>
    /// Only the current step's tweener is kept, so killing it ends the chain. All tags are then
    /// reset to transparent.
    /// </summary>
    public void StopLoading(bool complete = false)
    {
        if (m_ShowTweener != null)
        {
            m_ShowTweener.Kill(complete);
            Reset();
            m_ShowTweener = null;
        }
    }

    public void OnDestroy()
    {
        StopLoading();
    }

    private void ShowTagAt(int idx)
    {
        // Out-of-range indices end the chain quietly. With no images m_TagCount is 0, so
        // StartLoading does nothing.
        if (idx < 0 || idx >= m_TagCount)
        {
            return;
        }

        float alpha = 1;
        int index = idx;
        if (idx >= m_ImgTagList.Count)
        {
            alpha = 0;
            index -= m_ImgTagList.Count;
        }

        Image img = m_ImgTagList[index];
        m_ShowTweener = img.DOFade(alpha, 0.2f) .OnComplete(delegate ()
             {
                 // The modulo wraps the last fade-out back to index 0.
                 ShowTagAt((idx + 1) % m_TagCount);
             });
    }

    private void Reset()
    {
        for (int i = 0; i< m_ImgTagList.Count; i++)
        {
            Color newC = m_ImgTagList[i].color;
            newC.a = 0;
            m_ImgTagList[i].color = newC;
        }
    }
}

/// <summary>
/// Shown while the server searches for a match: it shows elapsed time and the loading loop, and the
/// cancel button sends the stop request.
/// </summary>
public class PanelSearchGame : BasePanel
{
    private GameObject go_CancelMatch;
    private GameObject go_CancelBg;
    private Text txt_Title;
    private Text txt_CurTime;
    private GameObject go_SearchBg;
    private GameObject go_FinshBg;
    private GameObject go_FinishCheck;

    private GameLoading gl_Loading;

    private float m_StartSecond;
    private bool m_IsMatching;

    public PanelSearchGame()
    {
        SetPanelPrefabPath("UI/SearchGame/PanelSearchGame");

        AddPreLoadRes("UI/SearchGame/PanelSearchGame", EResType.UI);
    }


    public override void Init()
    {
        go_CancelMatch = m_tran.Find("Anchor/CancelSearch").gameObject;
        go_CancelBg = m_tran.Find("Anchor/CancelSearch/EnterBg").gameObject;
        txt_Title = m_tran.Find("Anchor/Title").GetComponent<Text>();
        txt_CurTime = m_tran.Find("Anchor/Time").GetComponent<Text>();
        go_SearchBg = m_tran.Find("Anchor/SearchBg").gameObject;
        go_FinshBg = m_tran.Find("Anchor/FinishBg").gameObject;
        go_FinishCheck = m_tran.Find("Anchor/FinishCheck").gameObject;

        gl_Loading = new GameLoading(m_tran.Find("Anchor/SearchLoading").gameObject);
    }

    public override void InitEvent()
    {
        // The panel closes itself when "ui_enter_game" is dispatched.
        AddEventListener("ui_enter_game", HidePanel);
        UGUIClickHandler.Get(go_CancelMatch).onPointerClick += OnCancelBtn;
    }

    public override void OnShow()
    {
        txt_Title.text = "Searching";
        ExtendFuncHelper.TrySetActive(go_FinishCheck, false);
        ExtendFuncHelper.TrySetActive(go_FinshBg, false);
        gl_Loading.SetActive(true);
        ExtendFuncHelper.TrySetActive(go_SearchBg, true);
        ExtendFuncHelper.TrySetActive(go_CancelBg, false);
        gl_Loading.StartLoading();

        // Time.time is captured here, so each time the panel opens, the elapsed time starts again
        // from zero.
        m_IsMatching = true;
        m_StartSecond = Time.time;

        SoundManager.Instance.PlayUISound("StartMatch");
    }

    public override void OnHide()
    {
        // Stopping the loop on hide keeps its tween chain from running while the panel is closed.
        gl_Loading.StopLoading();
        m_IsMatching = false;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
        gl_Loading.OnDestroy();
    }

    public override void Update()
    {
        if (IsOpen() && m_IsMatching)
        {
            float curTime = Time.time;
            // Elapsed seconds are truncated to whole seconds before formatting, e.g. 75.8 s
            // elapsed becomes 75, shown as minutes and padded seconds.
            txt_CurTime.text = CountdownUtil.GetFmtTime("Time used: {m}:{ss}", (int)(curTime - m_StartSecond));
        }
    }

    private void OnFinishSearch()
    {
        gl_Loading.StopLoading();
        txt_Title.text = "Already found the match";
        txt_CurTime.text = "Joining the match";
        ExtendFuncHelper.TrySetActive(go_FinishCheck, true);
        ExtendFuncHelper.TrySetActive(go_FinshBg, true);
        gl_Loading.SetActive(false);
        ExtendFuncHelper.TrySetActive(go_SearchBg, false);
        // Clearing the flag freezes the time label so that Update no longer overwrites the joining
        // text.
        m_IsMatching = false;

        SoundManager.Instance.PlayUISound("MatchDone");
    }

    private void OnCancelBtn(GameObject btn, PointerEventData eventData)
    {
        // The panel is hidden before the stop request is sent. Listeners are then told through
        // "game_match_state" that matching is off.
        UIManager.HidePanel<PanelSearchGame>();
        NetClient.Send(new tos_player_stop_match());
        GameDispatcher.Dispatch("game_match_state",false);
    }

    private void OnEnterCancel(GameObject btn, PointerEventData eventData)
    {
        // Shows the cancel button's highlight background; OnExitCancel hides it again.
        ExtendFuncHelper.TrySetActive(go_CancelBg, true);
    }

    private void OnExitCancel(GameObject btn, PointerEventData eventData)
    {
        ExtendFuncHelper.TrySetActive(go_CancelBg, false);
    }
}
