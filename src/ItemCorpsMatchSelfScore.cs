/*
 * Renders one row of member scores from a CorpsSelefScoreData, which pairs a member record with
 * its rank. The row shows portrait, frame, VIP badge, name and score. The rank uses the same
 * scheme as the corps score row: digit sprites below 100 and plain text from 100 up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries the row's rank next to the member record; OnSetData reads every other field from the
/// record.
/// </summary>
public class CorpsSelefScoreData
{
    public int rank;
    public p_corps_member_toc data;
}
public class ItemCorpsMatchSelfScore : ItemRender
{
    #region UI变量

    Image m_icon;
    Text name_txt;
    Text score_txt;
    Text rank_txt;
    Image Num1;
    Image Num2;
    Image m_headFrame;
    public GameObject m_vip;
    public Text m_viplevel;
    #endregion;

    public override void Awake()
    {
        m_icon = transform.Find("head_img").GetComponent<Image>();
        m_headFrame = m_tran.Find("head_img/bound").GetComponent<Image>();
        name_txt = transform.Find("name_txt").GetComponent<Text>();
        score_txt = transform.Find("score_txt").GetComponent<Text>();
        rank_txt = transform.Find("rank_txt").GetComponent<Text>();
        Num1 = m_tran.Find("NumList/Num1").GetComponent<Image>();
        Num2 = m_tran.Find("NumList/Num2").GetComponent<Image>();
        m_vip = m_tran.Find("head_img/vip").gameObject;
        m_viplevel = m_tran.Find("head_img/vip/Text").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        // Data must be a CorpsSelefScoreData, or this cast yields null.
        p_corps_member_toc mdata = (data as CorpsSelefScoreData).data;
        name_txt.text = mdata.name;
        score_txt.text = mdata.score.ToString();
        // This text is replaced below: it is cleared for ranks under 100 and rewritten for 100 and
        // above.
        rank_txt.text = (data as CorpsSelefScoreData).rank.ToString();
        ExtendFuncHelper.SetSprite(m_icon, ResourceManager.LoadRoleIcon(mdata.icon));
        // The frame is hidden for head_frame_id 0, but the config line is still looked up and
        // assigned.
        ExtendFuncHelper.TrySetActive(m_headFrame.gameObject, mdata.head_frame_id != 0);
        ConfigRoleIconBoxLine headbox = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(mdata.head_frame_id);
        ExtendFuncHelper.SetSprite(m_headFrame, ResourceManager.LoadSprite("Common2", headbox.Icon));
        ExtendFuncHelper.TrySetActive(m_vip, mdata.vip_level != 0);
        m_viplevel.text = mdata.vip_level.ToString();

        int rank = (data as CorpsSelefScoreData).rank;

        // There is no zero check here, so rank 0 takes the top-three branch and loads "rank_num0"
        // from the Crops atlas.
        if (rank < 100)
        {
            rank_txt.text = "";
            ExtendFuncHelper.TrySetActive(Num1.gameObject, true);
            // The small cell size is set first, so a large size left from an earlier top-three
            // rank does not carry over.
            Num1.transform.parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(25f, 42f);
            if (rank < 10)
            {
                ExtendFuncHelper.TrySetActive(Num2.gameObject, false);
                if (rank <= 3)
                {
                    (Num1.transform.parent).GetComponent<GridLayoutGroup>().cellSize = new Vector2(59f, 52f);
                    ExtendFuncHelper.SetSprite(Num1, ResourceManager.LoadSprite("Crops", "rank_num" + rank.ToString()));
                }
                else
                {
                    ExtendFuncHelper.SetSprite(Num1, ResourceManager.LoadSprite("Common2", "rank" + rank.ToString()));
                }
                Num1.SetNativeSize();
            }
            else
            {
                // Two digits, for example 23, load "rank2" into Num1 and "rank3" into Num2.
                ExtendFuncHelper.TrySetActive(Num2.gameObject, true);
                ExtendFuncHelper.SetSprite(Num1, ResourceManager.LoadSprite("Common2", "rank" + (rank / 10).ToString()));
                Num1.SetNativeSize();
                ExtendFuncHelper.SetSprite(Num2, ResourceManager.LoadSprite("Common2", "rank" + (rank % 10).ToString()));
                Num2.SetNativeSize();
            }
        }
        else
        {
            // From 100 up, both digit images are hidden and the number is shown as text.
            ExtendFuncHelper.TrySetActive(Num1.gameObject, false);
            ExtendFuncHelper.TrySetActive(Num2.gameObject, false);
            rank_txt.text = rank.ToString();
        }

    }
}
