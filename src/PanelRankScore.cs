/*
 * Shows a score card for a round or the whole match, then the result. OnShow reads its params: [0]
 * and [1] are sprite names for the two score images, [2] is the game over flag and [3] is the
 * round number. It then pops in the round text and hides the occupy point display. Update counts
 * showScore down from 2 seconds, swaps the round text for the score card, and after 2 more seconds
 * hides the panel, or on game over calls ShowResult. ShowResult plays the win or fail effect and
 * sounds and sets a timer for DoShow or for hiding. timerId holds that timer so OnHide and DoHide
 * can cancel it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelRankScore : BasePanel
{
    private GameObject scoreBg;
    private Text m_txtTitle;
    private Image m_imgMyScore;
    private Image m_imgEnemyScore;
    private Text m_txtRound;

    private Text m_txtMyLeftTime;
    private Text m_txtEnemyLeftTime;
    private Text m_txtMyMaxRate;
    private Text m_txtEnemyMaxRate;
    private GameObject go_Win;
    private GameObject go_Fail;
    private UIEffect effect;
    private Image bgMask;
    /// <summary>
    /// Id of the pending ShowResult timer, with 0 for none; each callback sets it to 0 before
    /// acting.
    /// </summary>
    private int timerId;
    /// <summary>
    /// Seconds until the score card replaces the round text; any negative value means no countdown
    /// is running.
    /// </summary>
    private float showScore = -1f;
    private bool isGameOver;
    private bool isWin;
    private float myMaxRate;
    private float enemyMaxRate;
    private float myLeftTime;
    private float enemyLeftTime;



    public PanelRankScore()
    {
        SetPanelPrefabPath("UI/Occupy/PanelRankScore");

        AddPreLoadRes("UI/Occupy/PanelRankScore", EResType.UI, 0);
        AddPreLoadRes("Atlas/Occupy", EResType.Atlas, 0);
    }

    public override void Init()
    {
        EnableMouseEvent = false;
        scoreBg = m_tran.Find("bg").gameObject;
        m_txtTitle = m_tran.Find("bg/Text").GetComponent<Text>();
        m_txtMyLeftTime = m_tran.Find("bg/myTime").GetComponent<Text>();
        m_txtEnemyLeftTime = m_tran.Find("bg/enemyTime").GetComponent<Text>();
        m_txtMyMaxRate = m_tran.Find("bg/myRate").GetComponent<Text>();
        m_txtEnemyMaxRate = m_tran.Find("bg/enemyRate").GetComponent<Text>();

        m_txtRound = m_tran.Find("txtRound").GetComponent<Text>();
        m_imgMyScore = m_tran.Find("bg/myScore").GetComponent<Image>();
        m_imgEnemyScore = m_tran.Find("bg/enemyScore").GetComponent<Image>();
        go_Win = m_tran.Find("Win").gameObject;
        go_Fail = m_tran.Find("Fail").gameObject;
        bgMask = m_tran.Find("m_bgMask").GetComponent<Image>();

        ExtendFuncHelper.TrySetActive(go_Win, false);
        ExtendFuncHelper.TrySetActive(go_Fail, false);
    }

    public override void InitEvent()
    {

    }
   

    public override void OnBack()
    {
        
    }

    public override void OnDestroy()
    {
        GameDispatcher.Dispatch<bool>("ui_occupy_point_show", true);

    }

    public override void OnHide() 
    {
        // Cancels the pending timer so its callback cannot run after the panel is hidden.
        if (timerId > 0) 
        {
            TimerManager.RemoveTimeOut(timerId);
            timerId = 0;
        }            
        GameDispatcher.Dispatch<bool>("ui_occupy_point_show", true);
    }

    public override void OnShow()
    {
        // Destroys any effect left from a previous showing before the panel is set up again.
        if(effect!=null)
        {
            effect.Destroy();
            effect = null;
        }
        ExtendFuncHelper.TrySetActive(scoreBg, false);

        // If HasParams(1) fails, nothing more is set up and the score card stays hidden.
        if (!HasParams(1))
        {
            return;
        }
        // The mask starts fully transparent, and DoShow later fades it to opaque.
        Color cl = bgMask.color;
        cl.a = 0f;
        bgMask.color = cl;

        isGameOver = (bool)m_params[2];
        if (isGameOver)
        {
            m_txtRound.text = "Ended";
            m_txtTitle.text = "Final score";
        }
        else
        {
            m_txtRound.text = string.Format("Round {0} ended", m_params[3]);
            m_txtTitle.text = "Score";
        }


        {
            BattleDataCenter bdc = BattleDataCenter.singleton;

            //不只一个ep，找自己camp的ep 
            foreach (p_camp_info ep in bdc.CampInfos)
            {
                if (ep.camp == bdc.heroMainCamp)
                {
                    m_txtMyLeftTime.text = TimeUtil.FormatMSTime((int)ep.remain_time);
                    m_txtMyMaxRate.text = string.Format("{0}%", ep.max_occupy_rate.ToString("F2"));
                    
                }

                else
                {
                    m_txtEnemyLeftTime.text = TimeUtil.FormatMSTime((int)ep.remain_time);
                    m_txtEnemyMaxRate.text = string.Format("{0}%", ep.max_occupy_rate.ToString("F2"));
                }
            }
        }

        m_imgMyScore.sprite = ResourceManager.LoadSprite("Occupy", m_params[0].ToString());
        m_imgMyScore.SetNativeSize();
        m_imgEnemyScore.sprite = ResourceManager.LoadSprite("Occupy", m_params[1].ToString());
        m_imgEnemyScore.SetNativeSize();

        // Starts at zero scale so that ShowRound's DOScale grows it to full size over 0.5 s.
        m_txtRound.transform.localScale = Vector3.zero;
        ShowRound();

        // Hides the occupy point display while the card is up; OnHide and OnDestroy send true to
        // show it again.
        GameDispatcher.Dispatch<bool>("ui_occupy_point_show", false);
    }

    void ShowRound()
    {
        ExtendFuncHelper.TrySetActive(m_txtRound.gameObject, true);
        m_txtRound.transform.DOScale(Vector3.one, 0.5f);
        showScore = 2f;
    }

    void ShowResult()
    {
        if (scoreBg!=null)
        {
            ExtendFuncHelper.TrySetActive(scoreBg, false);
        }

        if (isWin)
        {
            effect = UIEffect.ShowEffect(m_tran, "UI4_shengli_chibang", 0, (GameObject go, object param) =>
            {
                go.AddMissingComponent<EffectUnscale>();
            }, null);

            SoundManager.Instance.PlayBgSound("Win", true, false);

            SoundManager.Instance.PlaySpeechSound("systemSpeed/WinSpeech", 1, false);
        }
        else
        {
            effect = UIEffect.ShowEffect(m_tran, "UI4_shibai", 0, (GameObject go, object param) =>
            {
                go.AddMissingComponent<EffectUnscale>();
            }, null);

            SoundManager.Instance.PlayBgSound("Fail", true, false);

            SoundManager.Instance.PlaySpeechSound("systemSpeed/FailSpeech", 1, false);
        }
        if (!isGameOver)
        {
            // Between rounds the timer fires 0.35 s before the rule's Time_done, e.g. Time_done 5
            // gives 4.65 s, and then DoShow fades in the mask.
            timerId = TimerManager.SetTimeOut(global::졶.WorldManager.singleton.GetGameRuleLine().Time_done - 0.35f, () =>
            {
                timerId = 0;
                DoShow();
            }, true);
        }
        else
        {
            timerId = TimerManager.SetTimeOut(3f, () =>
            {
                timerId = 0;
                HidePanel();
            }, false);
        }
    }

    void DoShow()
    {
        float alpha = 0;
        Color c = bgMask.color;
        // Tweens a local alpha from 0 to 1 over 0.25 s and copies each step into the mask color;
        // once the mask is opaque, the effect is destroyed.
        DOTween.To(() => alpha, x =>
        {
            alpha = x;
            c.a = alpha;
            bgMask.color = c;
        }, 1, 0.25f).OnComplete(()=> 
        {
            if(effect != null)
            {
                effect.Destroy();
                effect = null;
            }
        });
    }

    public void DoHide()
    {
        // Cancels the pending timer first, then fades the mask from 1 to 0 over 0.1 s and hides
        // the panel when the fade ends.
        if (timerId > 0)
        {
            TimerManager.RemoveTimeOut(timerId);
            timerId = 0;
        }
        float alpha = 1;
        Color c = bgMask.color;
        DOTween.To(() => alpha, x =>
        {
            alpha = x;
            c.a = alpha;
            bgMask.color = c;
        }, 0, 0.1f).OnComplete(() =>
        {
            HidePanel();
        });
    }

    public override void Update()
    {

        if (showScore >= 0)
        {
            showScore -= Time.deltaTime;
            // Runs once on the first frame below zero, about 2 s after ShowRound; resetting
            // showScore to -1 stops it from running again.
            if (showScore < 0)
            {
                ExtendFuncHelper.TrySetActive(m_txtRound.gameObject, false);

                scoreBg.transform.localScale = Vector3.zero;
                ExtendFuncHelper.TrySetActive(scoreBg, true);
                scoreBg.transform.DOScale(Vector3.one, 0.5f);
                showScore = -1;

                // On game over ShowResult follows 2 s later; otherwise the panel hides after 2 s.
                if (isGameOver)
                {
                    TimerManager.SetTimeOut(2f, ShowResult, false);
                }
                else
                {
                    TimerManager.SetTimeOut(2f, HidePanel, false);
                }
            }
        }
    }
}
