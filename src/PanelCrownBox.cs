/*
 * Drives a crown-box button from the crown-box data held by TimerBoxDataMgr. While enabled it
 * listens for the crown-box info event. Each refresh shows exactly one of three state nodes,
 * starts a countdown to the next opening when the activity is closed, and flies one crown icon per
 * newly gained crown. The countdown's end and a click only send requests, so the display changes
 * only on a refresh. In the openable state the box icon bobs every two seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;


public class PanelCrownBox : MonoBehaviour
{
    public enum BoxState
    {
        canOpen = 1,
        waitCD = 2,
        boxNum = 3,
    }

    Text txt_level;
    Text txt_title;
    Text txt_masterPoint;
    Image icon_master;
    Text txt_my_master;
    Text txt_follower;
    Text txt_right;

    Transform btn_view;
    Transform btn_bai_shi;
    Transform btn_shou_tu;

    Transform icon_tpl;

    GameObject icon_box;
    RectTransform icon_box_rectTran;

    Vector2 m_box_src_pos;
    Vector2 m_box_target_pos;

    Transform m_canOpen;
    Transform m_waitCD;
    Transform m_boxNum;
    Transform txt_cd_tran;
    CountDownTimer m_cd_timer;
    Text txt_boxNum;

    Button btn_crownBox;

    void Awake()
    {
        // All state nodes and the icon template start hidden; showNode and playAni turn on what is
        // needed.
        m_canOpen = transform.Find("state/canOpen");
        m_waitCD = transform.Find("state/waitCD");
        m_boxNum = transform.Find("state/boxNum");
        m_canOpen.gameObject.SetActive(false);
        m_waitCD.gameObject.SetActive(false);
        m_boxNum.gameObject.SetActive(false);

        icon_tpl = transform.Find("icons/icon_tpl");
        icon_tpl.gameObject.SetActive(false);

        icon_box = transform.Find("icon_box").gameObject;
        icon_box_rectTran = icon_box.GetComponent<RectTransform>();
        m_box_src_pos = icon_box_rectTran.anchoredPosition;
        // The bob animation moves between these two stored points, 6 units apart, so the icon
        // settles back at its layout position.
        m_box_target_pos = icon_box_rectTran.anchoredPosition + new Vector2(0, 6);

        txt_cd_tran = m_waitCD.Find("txt_cd");
        // CountDownTimer looks up its num_min, num_sec and num_hour labels under txt_cd, so those
        // children must sit there.
        m_cd_timer = ExtendFuncHelper.AddMissingComponent<CountDownTimer>(txt_cd_tran.gameObject);
        txt_boxNum = m_boxNum.Find("txt_boxNum").GetComponent<Text>();

        btn_crownBox = this.gameObject.GetComponent<Button>();

        UGUIClickHandler.Get(btn_crownBox.gameObject).onClick += delegate (GameObject go, PointerEventData data) {
            clickBtnCrownBox();
        };
    }

    void OnEnable()
    {
        // Registration is paired with removal in OnDisable so repeated enables don't stack
        // handlers, and the immediate refresh shows data already held before enabling.
        GameDispatcher.AddEventListener("UI_TIMER_BOX_CROWN_BOX_INFO", refreshCrownBox);

        refreshCrownBox();
    }

    void OnDisable()
    {
        GameDispatcher.RemoveEventListener("UI_TIMER_BOX_CROWN_BOX_INFO", refreshCrownBox);
    }

    #region event
    void clickBtnCrownBox()
    {
        TimerBoxProto.send_player_open_crown_box();
    }
    #endregion

    void refreshCrownBox()
    {
        var preCrownBoxInfo = Singleton<TimerBoxDataMgr>.Instance.PreCrownBoxInfo;
        var toc = Singleton<TimerBoxDataMgr>.Instance.CrownBoxInfo;

        setUI();

        // Only an increase triggers the flying icons; for example a previous count of 2 and a
        // current count of 5 schedules three icons at 0, 0.3 and 0.6 seconds. The snapshot moves
        // forward only here, so with no snapshot or no increase nothing plays and it is left as
        // is.
        if (preCrownBoxInfo != null && toc != null && preCrownBoxInfo.crown_count < toc.crown_count)
        { // 增加皇冠次数
            int addCrownCount = toc.crown_count - preCrownBoxInfo.crown_count;
            for (int i = 0; i < addCrownCount; i++)
            {
                TimerManager.SetTimeOut(0.3f * i, playAni);
            }

            Singleton<TimerBoxDataMgr>.Instance.PreCrownBoxInfo = toc;
        }
    }

    private void setUI()
    {
        if (Singleton<TimerBoxDataMgr>.Instance.CrownBoxInfo == null)
        {
            return;
        }

        var toc = Singleton<TimerBoxDataMgr>.Instance.CrownBoxInfo;

        int nowTime = TimeUtil.GetNowTimeStamp();

        if (toc.is_activity_open == true)
        { // 活动已经开启
            // Openable only when the count equals the maximum; any other count shows the count/max
            // label.
            if (toc.crown_count == toc.max_crown_count)
            { // 已经集满皇冠，可以打开

                showNode(BoxState.canOpen);
            }
            else
            {

                showNode(BoxState.boxNum);
                txt_boxNum.text = string.Format("{0}/{1}", toc.crown_count, toc.max_crown_count);
            }
        }
        else
        {
            // A closed activity greys the box and counts down to next_open_time.
            showNode(BoxState.waitCD);

            setCountDownTimer();
        }
    }

    private void showNode(BoxState state)
    {
        m_canOpen.gameObject.SetActive(state == BoxState.canOpen);
        m_waitCD.gameObject.SetActive(state == BoxState.waitCD);
        m_boxNum.gameObject.SetActive(state == BoxState.boxNum);

        if (state == BoxState.waitCD)
        {
            Util.SetGoGrayShader(icon_box, true);
        }
        else
        {
            Util.SetGoGrayShader(icon_box, false);
        }

        // CancelInvoke first so refreshing in the openable state doesn't schedule a second
        // repeating bob; any other state stops the bob.
        if (state == BoxState.canOpen)
        {
            CancelInvoke("updateIconAni");
            InvokeRepeating("updateIconAni", 0.0f, 2.0f);
        }
        else
        {
            CancelInvoke("updateIconAni");
        }
    }

    private void setCountDownTimer()
    {
        var toc = Singleton<TimerBoxDataMgr>.Instance.CrownBoxInfo;
        if (toc == null)
        {
            return;
        }

        // The countdown only runs while closed; next_open_time is an absolute timestamp compared
        // with TimeUtil.GetNowTimeStamp inside CountDownTimer.
        if (toc.is_activity_open == true)
        {
            return;
        }

        m_cd_timer.beginCount((int)toc.next_open_time);
        m_cd_timer.setEndCallback(sendCrownBox);
    }

    private void sendCrownBox()
    {
        TimerBoxProto.send_view_crown_box_info();
    }

    private void playAni()
    {
        // Each crown icon is a clone of the hidden template under the same parent, started at its
        // position and scale, tweened to anchored (0, 0) over one second and then destroyed.
        var iconObj = UnityEngine.GameObject.Instantiate(icon_tpl.gameObject);
        iconObj.transform.parent = icon_tpl.parent;
        iconObj.SetActive(true);
        iconObj.transform.localPosition = icon_tpl.transform.localPosition;
        iconObj.transform.localScale = icon_tpl.transform.localScale;

        var icon = iconObj.GetComponent<Image>();

        DOTween.To(() => {
            return icon.rectTransform.anchoredPosition;
        }, (v) => {
            icon.rectTransform.anchoredPosition = v;
        }, new Vector2(0, 0), 1.0f).OnComplete(delegate () {
            if (iconObj != null)
            {
                iconObj.SetActive(false);
                GameObject.Destroy(iconObj);
                iconObj = null;
            }
        });
    }

    Sequence m_Sequence;

    private void updateIconAni()
    {
        // Kill(false) drops a running bob without completing it; the new sequence starts from
        // wherever the icon is, moves 0.1 s up to the target point, then 0.1 s back to the stored
        // origin.
        if (m_Sequence != null)
        {
            m_Sequence.Kill(false);
        }

        m_Sequence = DG.Tweening.DOTween.Sequence();

        var tweener_in = DOTween.To(() => {
            return icon_box_rectTran.anchoredPosition;
        }, (v) => {
            icon_box_rectTran.anchoredPosition = v;
        }, m_box_target_pos, 0.1f).OnComplete(delegate () {
        });
        m_Sequence.Append(tweener_in);

        var tweener_out = DOTween.To(() => {
            return icon_box_rectTran.anchoredPosition;
        }, (v) => {
            icon_box_rectTran.anchoredPosition = v;
        }, m_box_src_pos, 0.1f).OnComplete(delegate () {
        });
        m_Sequence.Append(tweener_out);
    }
}
