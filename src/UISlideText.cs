/*
 * Spawns text labels under a root and slides each one in a straight line toward half the root's
 * width or height over its alive time, then destroys it. Init must be called first, because it
 * sets the root and creates the list that PushSlideText and Update use. Update moves at most
 * MAX_NUM labels from the front of the list and staggers them, so each label starts only once the
 * label before it has at least one second less remaining. Expired labels are destroyed from the
 * front, and removal stops at the first label that still has time left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISlideText : MonoBehaviour
{
    public enum SLIDE_DIRC
    {
        TOP = 1,
        BOTTOM = 2,
        LEFT = 3,
        RIGHT = 4,
    }

    private const int MAX_NUM = 5;

    private class SlideTextInfo
    {
        public GameObject obj;
        public float time;
        public float speed;
        public SLIDE_DIRC dirc;
    }

    private Transform mRoot;
    List<SlideTextInfo> mShowingList;

    public void Init(Transform parent)
    {
        mRoot = parent;
        mShowingList = new List<SlideTextInfo>();
    }

    public void PushSlideText(string text, SLIDE_DIRC direction, float xPos, float yPos, Color textColor, int fontSize = 18, float aliveTime = 1f)
    {
        // The label starts inactive at (xPos, yPos) in root-local space; Update activates it when
        // it first moves.
        var textLabel = Util.CreateText(mRoot, Vector2.zero, fontSize, textColor, null);

        var go = textLabel.gameObject;
        if (go == null)
        {
            return;
        }
        go.name = "slidetext";
        go.TrySetActive(false);

        var rect = go.AddMissingComponent<RectTransform>();
        rect.localPosition = new Vector3(xPos, yPos, 0f);
        Vector3 scale = rect.localScale;
        scale.x = 1;
        scale.y = 1;
        scale.z = 1;
        rect.localScale = scale;
        // Vertically sliding labels are as wide as the root, and horizontally sliding ones are as
        // tall as the root.
        if (direction == SLIDE_DIRC.TOP || direction == SLIDE_DIRC.BOTTOM)
        {
            Vector2 s = rect.sizeDelta;
            var bounds = mRoot.gameObject.AddMissingComponent<RectTransform>().rect;
            s.x = bounds.width;
            rect.sizeDelta = s;
        }
        else
        {
            Vector2 s = rect.sizeDelta;
            var bounds = mRoot.gameObject.AddMissingComponent<RectTransform>().rect;
            s.y = bounds.height;
            rect.sizeDelta = s;
        }

        textLabel.alignment = TextAnchor.MiddleCenter;
        textLabel.text = text;

        var tempInfo = new SlideTextInfo();
        tempInfo.obj = go;
        tempInfo.time = aliveTime;
        // Speed is the distance to the target divided by the alive time: with a root height of
        // 400, yPos 50 and TOP, delta is 150, so an alive time of 1 gives 150 units per second,
        // ending at y = 200.
        if (direction == SLIDE_DIRC.TOP)
        {
            var bounds = mRoot.gameObject.AddMissingComponent<RectTransform>().rect;
            float delta = bounds.height / 2f - yPos;
            tempInfo.speed = delta / aliveTime;
        }
        else if (direction == SLIDE_DIRC.BOTTOM)
        {
            var bounds = mRoot.gameObject.AddMissingComponent<RectTransform>().rect;
            float delta = -bounds.height / 2f - yPos;
            tempInfo.speed = delta / aliveTime;
        }
        else if (direction == SLIDE_DIRC.LEFT)
        {
            var bounds = mRoot.gameObject.AddMissingComponent<RectTransform>().rect;
            float delta = -bounds.width / 2f - xPos;
            tempInfo.speed = delta / aliveTime;
        }
        else if (direction == SLIDE_DIRC.RIGHT)
        {
            var bounds = mRoot.gameObject.AddMissingComponent<RectTransform>().rect;
            float delta = (bounds.width / 2f - xPos);
            tempInfo.speed = delta / aliveTime;
        }
        tempInfo.dirc = direction;

        mShowingList.Add(tempInfo);
    }

    void Update()
    {
        int count = 0;
        if (mShowingList != null)
        {
            // A label waiting behind its predecessor is neither moved nor counted down.
            for (; count < MAX_NUM && count < mShowingList.Count; count++)
            {
                SlideTextInfo tempInfo = mShowingList[count];
                tempInfo.time -= Time.deltaTime;
                tempInfo.obj.TrySetActive(true);
                var trans = tempInfo.obj.AddMissingComponent<Transform>();
                if (tempInfo.dirc == SLIDE_DIRC.TOP || tempInfo.dirc == SLIDE_DIRC.BOTTOM)
                {
                    float delta = tempInfo.speed * Time.deltaTime;
                    Vector3 pos = trans.localPosition;
                    pos.y += delta;
                    trans.localPosition = pos;
                }
                else if (tempInfo.dirc == SLIDE_DIRC.LEFT || tempInfo.dirc == SLIDE_DIRC.RIGHT)
                {
                    float delta = tempInfo.speed * Time.deltaTime;
                    Vector3 pos = trans.localPosition;
                    pos.x += delta;
                    trans.localPosition = pos;
                }

                if (count + 1 >= mShowingList.Count)
                {
                    break;
                }

                var nextInfo = mShowingList[count + 1];
                // The next label stays frozen until this label has at least one second less
                // remaining than it does.
                if (nextInfo.time - tempInfo.time < 1f)
                {
                    break;
                }
            }

            count = 0;
            // Only a run of expired labels at the front is removed, at most MAX_NUM per frame.
            for (; count < MAX_NUM; count++)
            {
                if (mShowingList.Count > 0)
                {
                    var tempInfo = mShowingList[0];
                    if (tempInfo.time > 0f)
                    {
                        break;
                    }

                    // The label is deactivated and detached before Destroy, which Unity carries
                    // out at the end of the frame.
                    tempInfo.obj.TrySetActive(false);
                    tempInfo.obj.transform.SetParent(null);
                    GameObject.Destroy(tempInfo.obj);
                    mShowingList.RemoveAt(0);
                }
                else if (count >= mShowingList.Count)
                {
                    break;
                }
            }
        }
    }

}
