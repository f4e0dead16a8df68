/*
 * Renders one hero entry in a hero mission list: icon, display name, and a lock mark when the hero
 * item is not permanent. For permanent heroes with mission data it shows either a done mark or a
 * percentage. That percentage is current_activity divided by the hero's total activity from
 * GetHeroMissionsAllActiveNum. In every other case both the percentage and the done mark are
 * hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ItemHeroMission : ItemRender
{
    private Image m_imgIcon;        //英雄微缩头像
    private Text m_txtName;         //英雄名字
    private Text m_txtProgress;     //任务完成进度
    private Image m_imgImgLock;     //永久性英雄没有解锁
    private Image m_imgDone;        //已将完成
    private HeroMissionData _data;


    public override void Awake()
    {
        m_imgIcon = transform.Find("roleIcon").gameObject.GetComponent<Image>();
        m_imgImgLock = transform.Find("imgLock").gameObject.GetComponent<Image>();
        m_imgDone = transform.Find("imgDone").gameObject.GetComponent<Image>();
        m_txtName = transform.Find("nameTxt").gameObject.GetComponent<Text>();
        m_txtProgress = transform.Find("sliderTxt").gameObject.GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        _data = data as HeroMissionData;
        // The total activity the hero's missions can give; it is the denominator of the percentage
        // and the target for the done mark.
        int iAllCount = 졶.PlayerMissionData.singleton.GetHeroMissionsAllActiveNum(_data.heroId);
        int heroId = _data.heroId;
        string strIconFileName = _data.hero.Icon;
        // A null icon name hides the image instead of loading a sprite; SetNativeSize still runs
        // either way.
        m_imgIcon.enabled = strIconFileName == null ? false : true;
        if (strIconFileName != null)
            ExtendFuncHelper.SetSprite(m_imgIcon, ResourceManager.LoadSprite("Role", strIconFileName));
        m_imgIcon.SetNativeSize();
        m_txtName.text = _data.hero.DispName;
        p_item itemEntity = ItemDataManager.GetItemHeroByID(heroId);
        bool bIsForeverHero = ItemDataManager.IsForever(itemEntity);
        // The lock mark is shown exactly when the hero is not permanent.
        ExtendFuncHelper.TrySetActive(m_imgImgLock.gameObject, !bIsForeverHero);

        if (bIsForeverHero)
        {
            if (_data.heroMissionData != null)
            {
                // Only an exact match counts as done; any other value, including one above the
                // total, shows a percentage.
                if (iAllCount == _data.heroMissionData.current_activity)
                {
                    ExtendFuncHelper.TrySetActive(m_txtProgress.gameObject, false);
                    ExtendFuncHelper.TrySetActive(m_imgDone.gameObject, true);
                }
                else
                {
                    ExtendFuncHelper.TrySetActive(m_txtProgress.gameObject, true);
                    ExtendFuncHelper.TrySetActive(m_imgDone.gameObject, false);
                    // Rounded to two decimals before scaling. Example: 37 / 120 = 0.3083, which
                    // rounds to 0.31 and shows 31%.
                    m_txtProgress.text = string.Format("{0}%", Math.Round((double)((float)_data.heroMissionData.current_activity
                        / iAllCount), 2) * 100);
                }
            }
            else
            {
                // A permanent hero without mission data shows neither progress nor the done mark.
                ExtendFuncHelper.TrySetActive(m_txtProgress.gameObject, false);
                ExtendFuncHelper.TrySetActive(m_imgDone.gameObject, false);
            }
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_txtProgress.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_imgDone.gameObject, false);
        }
    }
}
