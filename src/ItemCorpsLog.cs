/*
 * Renders one corps log row: either the corps' own flag-and-emblem logo or a role portrait, then
 * the log text and an optional date header. Awake caches the child components once, and OnSetData
 * fills them for each entry it is given.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Policy;

public class ItemCorpsLog : ItemRender
{
    #region UI变量

    Image m_headImage;
    Text m_content;
    GameObject mouth;
    Text mouthContent;

    #endregion;

    public override void Awake()
    {
        m_headImage = m_tran.Find("head_img").GetComponent<Image>();
        m_content = m_tran.Find("log_txt").GetComponent<Text>();
        mouth = m_tran.Find("mouth").gameObject;
        mouthContent = m_tran.Find("mouth/mouth_txt").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        CorpsLogData mdata = data as CorpsLogData;
        // An icon of -1 means the row has no role portrait, as FormatLogStr sets for corps_grade
        // entries. The logo is then built from the current corps' data in CorpsDataManager, not
        // from the entry.
        if (mdata.icon == -1)
        {
            ExtendFuncHelper.TrySetActive(m_headImage.gameObject, false);
            ExtendFuncHelper.TrySetActive(transform.FindChild("logo").gameObject, true);
            // The flag sprite name combines panel and colour; for example, panel 2 and colour 5
            // give "f2_c5".
            string flagName = "f" + CorpsDataManager.m_corpsData.logo_pannel.ToString() + "_c" + CorpsDataManager.m_corpsData.logo_color.ToString();
            ExtendFuncHelper.SetSprite(transform.FindChild("logo/flag").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", flagName));

            string biaoZhiName = "biaozhi_" + CorpsDataManager.m_corpsData.logo_icon.ToString();
            ExtendFuncHelper.SetSprite(transform.FindChild("logo/biaozhi").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", biaoZhiName));
        }
        else
        {
            ExtendFuncHelper.TrySetActive(transform.FindChild("logo").gameObject, false);
            ExtendFuncHelper.TrySetActive(m_headImage.gameObject, true);
            ExtendFuncHelper.SetSprite(m_headImage, ResourceManager.LoadRoleIcon(mdata.icon));
        }
        m_content.text = mdata.log;
        // UpdateView fills mouth only on the first entry of each day, so every other row hides the
        // date header.
        if (string.IsNullOrEmpty(mdata.mouth))
        {
            ExtendFuncHelper.TrySetActive(mouth, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(mouth, true);
            mouthContent.text = mdata.mouth;
        }
    }

}
