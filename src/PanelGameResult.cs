/*
 * Result panel for a win or a loss, driven by its show parameters. OnShow reads m_params[0] as the
 * win flag and m_params[1] as the game-over flag, and hides the panel when fewer than two are
 * given. It plays a win or fail effect and sounds, using the round or final version depending on
 * game over, then starts a timer. For a round result, DoShow fades the mask in just before the
 * round's done time and removes the effect. For game over, the panel hides after three seconds.
 * timerId keeps the pending timer so DoHide and OnHide can cancel it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelGameResult : BasePanel
{
    private Image m_bgMask;

    private Image m_bg_1;

    private Image m_bg_2;

    private GameObject go_Win;

    private GameObject go_Fail;

    private UIEffect effect;

    private bool isWin;

    private int timerId = 0;


    public PanelGameResult()
    {
        SetPanelPrefabPath("UI/GameResult/PanelGameResult");
        AddPreLoadRes("UI/GameResult/PanelGameResult", EResType.UI);
    }

    public override void Init()
    {
        EnableMouseEvent = false;

        go_Win = m_tran.Find("Win").gameObject;
        go_Fail = m_tran.Find("Fail").gameObject;
        m_bgMask = m_tran.Find("m_bgMask").GetComponent<Image>();
        m_bg_1 = m_tran.Find("Bg_1").GetComponent<Image>();
        m_bg_2 = m_tran.Find("Bg_2").GetComponent<Image>();

        ExtendFuncHelper.TrySetActive(go_Win, false);
        ExtendFuncHelper.TrySetActive(go_Fail, false);
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        // If the panel is shown again while it still holds an effect, that effect is destroyed
        // before a new one is made.
        if (effect != null)
        {
            effect.Destroy();
            effect = null;
        }

        if (m_params != null && m_params.Length > 1)
        {
            Color color = m_bgMask.color;
            // The mask starts transparent on every show; DoShow later fades it in.
            color.a = 0f;
            m_bgMask.color = color;

            bool isWin = (bool)m_params[0];
            bool isGameOver = (bool)m_params[1];

            if (isWin)
            {
                //胜利添加背景
                effect = UIEffect.ShowEffect(m_tran, isGameOver ? "UI4_shengli_chibang" : "UI4_huiheshengli_chibang",
                    0, delegate (GameObject go, object param)
                    {
                        // Only final-result effects get EffectUnscale; round-result effects are
                        // left as created.
                        if (isGameOver)
                            go.AddMissingComponent<EffectUnscale>();
                    }
                );

                SoundManager.Instance.PlayBgSound("Win");
                SoundManager.Instance.PlaySpeechSound("systemSpeed/WinSpeech");
            }
            else
            {
                // 失败添加背景
                effect = UIEffect.ShowEffect(m_tran, isGameOver ? "UI4_shibai" : "UI4_huiheshibai",
                    0, delegate (GameObject go, object param)
                    {
                        if (isGameOver)
                            go.AddMissingComponent<EffectUnscale>();
                    }
                );

                SoundManager.Instance.PlayBgSound("Fail");
                SoundManager.Instance.PlaySpeechSound("systemSpeed/FailSpeech");
            }

            if (!isGameOver)
            {
                // The delay is the game rule's Time_done minus 0.35 s, so 5 becomes 4.65. Each
                // callback sets timerId to 0 first, so later cancel checks skip a timer that has
                // already run.
                timerId = TimerManager.SetTimeOut(global::졶.WorldManager.singleton.GetGameRuleLine().Time_done - 0.35f, () => {
                    timerId = 0;
                    DoShow();
                }, true);
            }
            else
            {
                timerId = TimerManager.SetTimeOut(3, () => {
                    timerId = 0;
                    HidePanel();
                }, false);
            }
        }
        else
        {
            HidePanel();
        }
    }

    void DoShow()
    {
        // The tween moves a local alpha from 0 to 1 over 0.25 s and copies it into the mask color
        // at each step. The effect is destroyed only after the fade ends.
        float alpha = 0;
        Color color = m_bgMask.color;
        DOTween.
            To(() => { return alpha; }, x => { alpha = x; color.a = alpha; m_bgMask.color = color; }, 1, 0.25f)
            .OnComplete(() => {
                if (effect != null)
                {
                    effect.Destroy();
                    effect = null;
                }
            });
    }

    public void DoHide()
    {
        // Cancels any pending timer so DoShow or HidePanel cannot run after the hide has started.
        // The mask then fades from 1 to 0 in 0.1 s, and the panel hides when the fade ends.
        if(timerId > 0)
        {
            TimerManager.RemoveTimeOut(timerId);
            timerId = 0;
        }

        float alpha = 1;
        Color color = m_bgMask.color;
        DOTween.
            To(() => { return alpha; }, x => { alpha = x; color.a = alpha; m_bgMask.color = color; }, 0, 0.1f)
            .OnComplete(() => { HidePanel(); });
    }

    public override void OnHide()
    {
        // A hide from anywhere else also cancels the pending timer, so a closed panel is not faded
        // in or hidden again later.
        if (timerId > 0)
        {
            TimerManager.RemoveTimeOut(timerId);
            timerId = 0;
        }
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
