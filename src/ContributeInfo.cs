/*
 * Drives one on-screen contribution notice. SetInfo fills the text from a contribute config line
 * or a raw value, fades the entry in over 0.1 s, holds it for 1.8 s and fades it out over 0.6 s;
 * IsComplete turns true only after the fade-out. Recovery slides the entry downward from its
 * current target.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ContributeInfo : BaseGO
{
    private Text text;
    private GameObject img;

    private CanvasGroup cg;

    private Vector3 localPos = Vector3.zero;
    private Vector3 currentLocalPos;
    Sequence seq;
    Tweener tweenMove;


    bool _isComplete = false;
    public bool IsComplete
    {
        get
        {
            return _isComplete;
        }
        private set
        {
            _isComplete = value;
        }
    }

    public ContributeInfo(GameObject go)
        : base(go)
    {
        
    }

    protected override void Init()
    {
        base.Init();

        text = transform.Find("Text").GetComponent<Text>();
        img = transform.Find("Image").gameObject;
        cg = transform.GetComponent<CanvasGroup>();
        IsComplete = true;

        localPos = transform.localPosition;
        currentLocalPos = localPos;

    }

    internal void SetInfo(p_data_contribute info)
    {
        // An id of -1 shows the raw value. Otherwise a missing line or ShowTip 0 hides the entry
        // and returns it to idle, with full alpha, unit scale and rest position. Des receives msg
        // and value, or value alone when msg is empty. The config Scale is applied after the
        // string overload has reset the scale to one.
        if (info.id == -1)
        {
            SetInfo(info.value.ToString(), true);
            return;
        }

        ConfigContributeLine line = ConfigManager.GetConfig<ConfigContribute>().GetLine(info.id);
        if ((line == null || (line != null && line.ShowTip == 0)))
        {
            IsComplete = true;
            cg.alpha = 1;
            transform.gameObject.TrySetActive(false);
            transform.localScale = Vector3.one;
            transform.localPosition = localPos;
        }
        else
        {
            if (!info.msg.IsNullOrEmpty())
            {
                SetInfo(string.Format(line.Des,info.msg, info.value), true);
            }
            else
            {
                SetInfo(string.Format(line.Des, info.value), true);
            }
            
            transform.localScale = Vector3.one * line.Scale;
        }
    }

    internal void Recovery()
    {
        // Each call moves the target another 30 units down from the previous target, so two calls
        // before the next SetInfo end 60 units below the rest position.
        currentLocalPos = new Vector3(currentLocalPos.x, currentLocalPos.y - 30, currentLocalPos.z);
        tweenMove = transform.DOLocalMove(currentLocalPos,0.3f);
    }

    internal void SetInfo(string txt, bool isShowImg = true)
    {
        transform.localScale = Vector3.one;

        img.TrySetActive(isShowImg);
        text.text = txt;
        transform.gameObject.TrySetActive(true);
        IsComplete = false;
        if (seq != null)
        {
            // Kill(false) drops the old fade without running Complete, so IsComplete stays false.
            // Kill(true) first snaps any Recovery slide to its end, and then the position is
            // reset.
            seq.Kill(false);
        }
        if (tweenMove != null)
        {
            tweenMove.Kill(true);
        }
        currentLocalPos = localPos;
        transform.localPosition = localPos;

        seq = DOTween.Sequence();
        float d = 0;
        cg.alpha = 0;
        seq.Append(DOTween.To(() => d, (x) => { d = x; cg.alpha = d;}, 1, 0.1f));
        seq.AppendInterval(1.8f);
        seq.Append(DOTween.To(() => d, (x) => { d = x; cg.alpha = d; }, 0, 0.6f).OnComplete(Complete));
    }

    private void Complete()
    {
        IsComplete = true;
    }
}
