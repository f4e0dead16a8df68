/*
 * Renders one reward item as an icon and an "X{count}" label, and registers a mini-tips callback
 * that looks up the item's config for its display name and description.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemReward : ItemRender
{
    Image m_icon;
    Text m_numtxt;

    ItemInfo m_NameValue;
    public override void Awake()
    {
        m_icon = m_tran.Find("icon").GetComponent<Image>();
        m_numtxt = m_tran.Find("num").GetComponent<Text>();
        // The callback is registered once, but it reads m_NameValue when a tip is requested, so it
        // always describes the data set last.
        MiniTipsManager.get(this.gameObject).miniTipsDataFunc = MiniTipsImp;
    }

    protected override void OnSetData(object data)
    {
        m_NameValue = data as ItemInfo;
        if (m_NameValue != null)
        {
            m_icon.SetSprite(ResourceManager.LoadSprite("Icon", ItemDataManager.GetItem(m_NameValue.ID).Icon));
        }
        m_numtxt.text = string.Format("X{0}", m_NameValue.cnt);
    }

    MiniTipsData MiniTipsImp(GameObject go)
    {
        ConfigItemLine config = ItemDataManager.GetItem(m_NameValue.ID);
        return new MiniTipsData { name = config.DispName, dec = config.Desc };
    }
}
