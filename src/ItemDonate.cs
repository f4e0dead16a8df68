/*
 * Renders one donation option from a ConfigCorpsDonateLine: a fixed Donate heading, the cost, and
 * the corps coins and construction points gained. The cost is shown in gold when Coin is set, or
 * in diamonds when Vounch is set. Awake caches the widgets and wires the donate button's click.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class ItemDonate : ItemRender
{
	ConfigCorpsDonateLine m_line;
	Text m_labelHead;
	Text m_labelCost;
	Text m_labelGet;
    Button m_btn;
    Image m_imgCost;
    Image m_imgMR;

    public override void Awake()
	{
		m_labelHead = transform.Find("content/first").GetComponent<Text>();
        m_labelCost = transform.Find("content/mid").GetComponent<Text>();
        m_labelGet = transform.Find("content/last").GetComponent<Text>();
        m_btn = transform.Find("btn_donate").GetComponent<Button>();
        m_imgCost = transform.Find("content/cost").GetComponent<Image>();
        m_imgMR = transform.Find("content/gain").GetComponent<Image>();

        UGUIClickHandler.Get(m_btn.gameObject).onPointerClick = OnPointerClick;
    }

	protected override void OnSetData (object data)
	{
		m_line = data as ConfigCorpsDonateLine;

        m_labelHead.text = "Donate";
        // Coin takes precedence over Vounch; with both zero the method returns after the heading,
        // before any cost or gain widget changes.
        if (m_line.Coin != 0)
        {
            ExtendFuncHelper.SetSprite(m_imgCost, ResourceManager.LoadSprite("Common2", "gold"));
            m_labelCost.text = m_line.Coin + ", get";
        }
        else if (m_line.Vounch != 0)
        {
            ExtendFuncHelper.SetSprite(m_imgCost, ResourceManager.LoadSprite("Common2", "diamond"));
            m_labelCost.text = m_line.Vounch + ", get";
        }
        else
        {
            return;
        }

        ExtendFuncHelper.SetSprite(m_imgMR, ResourceManager.LoadSprite("Common2", "corpscoin"));
        // The gain text reads e.g. 50,10 Construction Pts for CorpsCoin 50 and Tribute 10.
        m_labelGet.text = m_line.CorpsCoin.ToString() + "," + m_line.Tribute.ToString() + " Construction Pts";
    }
}
