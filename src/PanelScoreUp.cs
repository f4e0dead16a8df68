/*
 * Shows a score title's name, its icon and a ring filled by progress toward the next title, then
 * rebuilds a row of star images each time the panel opens. The constructor sets the prefab path
 * and the resources to preload. Init caches child widgets from m_tran, and InitEvent makes a click
 * on the background hide the panel. OnShow reads the score and current title from m_params.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class PanelScoreUp : BasePanel
{

    #region 成员变量
    Text Lab_Name;
    Image Image_Icon;
    Image Image_Circle;
    GameObject StarPrefab;
    #endregion

    #region 缓存变量
    /// <summary>
    /// Star clones from the last OnShow, kept so the next OnShow can destroy them first.
    /// </summary>
    List<GameObject> starList = new List<GameObject>();
    #endregion



    #region 生命函数

    public PanelScoreUp()
    {
        SetPanelPrefabPath("UI/Raise/PanelScoreUp");

        AddPreLoadRes("UI/Raise/PanelScoreUp", EResType.UI);
        AddPreLoadRes("Atlas/Score", EResType.Atlas);
    }

    public override void Init()
    {
        Lab_Name   = m_tran.Find("Name").GetComponent<Text>();
        Image_Icon = m_tran.Find("Icon").GetComponent<Image>();
        Image_Circle = m_tran.Find("Circle").GetComponent<Image>();
        // Template cloned once per star in OnShow; the template itself is never destroyed here.
        StarPrefab = m_tran.Find("Star/Icon").gameObject;
    }
    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("Bg")).onPointerClick+=(target,e)=>{
            HidePanel();
        };
    }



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
        // m_params needs an int at index 0 and a TDScoreTitle at index 1, or the cast throws or
        // now is null.
        int score = (int)m_params[0];
        TDScoreTitle now  = m_params[1] as TDScoreTitle;
        Lab_Name.text = now.Name;
        Image_Icon.SetSprite(ResourceManager.LoadSprite("Score", now.IconKeyRaise));
        Image_Circle.fillAmount = 0.5f;
        // The following title is the config line whose ID is one greater than the current one.
        TDScoreTitle next = ConfigManager.GetConfig<ConfigScoreTitle>().GetLine(now.ID + 1);

        if(null == next)
        {
            next = now;
            // The last title has no next threshold, so the ring is shown full.
            Image_Circle.fillAmount = 1;
        }
        else
        {
            // Example: ScoreLower 100 for now, 200 for next, score 150 gives (150-100)/(200-100) =
            // 0.5.
            Image_Circle.fillAmount =  (float)(score - now.ScoreLower) / (float)(next.ScoreLower - now.ScoreLower);
        }

        // Without this, showing the panel again would add stars on top of the old ones.
        foreach(var obj in starList)
        {
            GameObject.Destroy(obj);
        }
        starList.Clear();

        RectTransform parent = StarPrefab.transform.parent.GetComponent<RectTransform>();

        for(int i=0;i<now.MaxStar;++i)
        {

            GameObject starObj = UnityEngine.Object.Instantiate(StarPrefab);
            starObj.GetComponent<RectTransform>().SetUILocation(parent,float.NaN,float.NaN);
            starObj.TrySetActive(true);
            // Example: Star 2, MaxStar 3 gives score_star_1 for stars one and two and score_star_2
            // for star three.
            if (i+1 <= now.Star)
            {
                starObj.GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Score", "score_star_1"));
            }
            else
            {
                starObj.GetComponent<Image>().SetSprite(ResourceManager.LoadSprite("Score", "score_star_2"));
            }
            starList.Add(starObj);
        }
    }


    public override void Update()
    {
    }

    #endregion

    
}
