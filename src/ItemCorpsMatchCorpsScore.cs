/*
 * Renders one row of a corps score ranking from either a CorpsData or a BaseCorpsData. Both
 * branches fill the name, score, rank and the flag-plus-emblem logo. SetRank draws ranks below 100
 * as digit sprites laid out by a GridLayoutGroup under NumList, and larger ranks as plain text.
 * OnSetData turns rank 0 into "None" before SetRank is reached. Awake must run before either
 * method, because both use the cached components.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCorpsMatchCorpsScore : ItemRender
{
    /// <summary>
    /// Set only on the BaseCorpsData branch; the CorpsData branch leaves it unchanged.
    /// </summary>
    private BaseCorpsData m_data;

    #region UI变量

    Text name_txt;
    Text score_txt;
    Text rank_txt;
    Image Num1;
    Image Num2;

    #endregion;

    public override void Awake()
    {
        name_txt = transform.Find("name_txt").GetComponent<Text>();
        score_txt = transform.Find("score_txt").GetComponent<Text>();
        rank_txt = transform.Find("rank_txt").GetComponent<Text>();
        Num1 = m_tran.Find("NumList/Num1").GetComponent<Image>();
        Num2 = m_tran.Find("NumList/Num2").GetComponent<Image>();
    }

    /// <summary>
    /// Ranks 1–3 use large 59x52 cells and "rank_num" sprites from the Crops atlas, and ranks 4–9
    /// use one "rank" digit at 25x42. Ranks 10–99 are split into tens and units; for example, 47
    /// loads "rank4" into Num1 and "rank7" into Num2.
    /// </summary>
    public void SetRank(int rank)
    {
        if (rank < 100)
        {
            // Cleared so the text does not show beside the digit sprites.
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
                    Num1.transform.parent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(59f, 52f);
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
                ExtendFuncHelper.TrySetActive(Num2.gameObject, true);
                ExtendFuncHelper.SetSprite(Num1, ResourceManager.LoadSprite("Common2", "rank" + (rank / 10).ToString()));
                Num1.SetNativeSize();
                ExtendFuncHelper.SetSprite(Num2, ResourceManager.LoadSprite("Common2", "rank" + (rank % 10).ToString()));
                Num2.SetNativeSize();
            }
        }
        else
        {
            ExtendFuncHelper.TrySetActive(Num1.gameObject, false);
            ExtendFuncHelper.TrySetActive(Num2.gameObject, false);
            if (rank == 0)
            {
                rank_txt.text = "None";
            }
            else
            {
                rank_txt.text = rank.ToString();
            }
        }
    }

    protected override void OnSetData(object data)
    {
        if (data is CorpsData)
        {
            CorpsData mdata = data as CorpsData;
            name_txt.text = mdata.name;
            score_txt.text = mdata.score.ToString();
            // Zero is caught here because SetRank would otherwise send 0 down the digit-sprite
            // path, since 0 < 100.
            if (mdata.rank == 0)
            {
                rank_txt.text = "None";
                ExtendFuncHelper.TrySetActive(Num1.gameObject, false);
                ExtendFuncHelper.TrySetActive(Num2.gameObject, false);
            }
            else
            {
                SetRank(mdata.rank);
            }

            // The flag name joins panel and colour, for example "f2_c5"; the emblem name below
            // uses the logo icon number.
            string flagName = "f" + mdata.logo_pannel.ToString() + "_c" + mdata.logo_color.ToString();
            ExtendFuncHelper.SetSprite(transform.FindChild("logo/flag").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", flagName));


            string biaoZhiName = "biaozhi_" + mdata.logo_icon.ToString();
            ExtendFuncHelper.SetSprite(transform.FindChild("logo/biaozhi").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", biaoZhiName));
        }
        else
        {
            // Any data that is not a CorpsData is cast to BaseCorpsData, and its m_iQueue serves
            // as the rank.
            m_data = data as BaseCorpsData;
            name_txt.text = m_data.corps_name;
            score_txt.text = m_data.score.ToString();
            if (m_data.m_iQueue == 0)
            {
                rank_txt.text = "None";
                ExtendFuncHelper.TrySetActive(Num1.gameObject, false);
                ExtendFuncHelper.TrySetActive(Num2.gameObject, false);
            }
            else
            {
                SetRank(m_data.m_iQueue);
            }


            string flagName = "f" + m_data.logo_pannel.ToString() + "_c" + m_data.logo_color.ToString();
            ExtendFuncHelper.SetSprite(transform.FindChild("logo/flag").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", flagName));


            string biaoZhiName = "biaozhi_" + m_data.logo_icon.ToString();
            ExtendFuncHelper.SetSprite(transform.FindChild("logo/biaozhi").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", biaoZhiName));
        }
    }
}
