/*
 * Shows one watched hero as a list row with its player name, role icon, head frame, VIP badge and
 * a health bar. Awake caches the child widgets by path. OnSetData fills the fixed parts from the
 * HeroBase it is given. Update then polls current and max life every frame and rewrites the bar's
 * fill only when either value has changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemWatchMember : ItemRender
{
    private Image m_imgHead;
    private Text m_txtName;
    private Image m_bloodImg;
    /// <summary>
    /// Current life last written to the bar; together with m_MaxHp it lets Update skip frames where
    /// nothing changed.
    /// </summary>
    private int m_MaxRed;
    private int m_MaxHp; 
    HeroBase m_hero;
    public GameObject m_vip;
    public Text m_viplevel;
    private Image m_imageBoud;
    /// <summary>
    /// These paths must match the prefab's child hierarchy exactly.
    /// </summary>
    public override void Awake()
    {
        m_imgHead = m_tran.Find("head_img").GetComponent<Image>();
        m_txtName = m_tran.Find("name_txt").GetComponent<Text>();
        m_bloodImg = m_tran.Find("blodBg/blod").GetComponent<Image>();
        m_imageBoud = m_tran.Find("head_img/bound").GetComponent<Image>();
        m_vip = m_tran.Find("head_img/vip").gameObject;
        m_viplevel = m_tran.Find("head_img/vip/Text").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        m_hero = data as HeroBase;
        // init heroName
        m_txtName.text = m_hero.heroData.mRoleData.name;
        //init HeroIcon
        if (m_hero.heroCfg == null)
        {
            m_imgHead.gameObject.TrySetActive(false);
        }
        else
        {
            m_imgHead.gameObject.TrySetActive(true);
            m_imgHead.SetSprite(ResourceManager.LoadSprite("Role", m_hero.heroCfg.Icon));
        }
        // The frame image is hidden when head_frame_id is 0, but a config line is still looked up
        // and its sprite assigned below.
        m_imageBoud.gameObject.TrySetActive(m_hero.heroData.mRoleData.head_frame_id != 0);
        ConfigRoleIconBoxLine l = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(m_hero.heroData.mRoleData.head_frame_id);
        m_imageBoud.SetSprite(ResourceManager.LoadSprite("Common2", l.Icon));
        m_vip.gameObject.TrySetActive(m_hero.heroData.mRoleData.vip_level != 0);
        m_viplevel.text = m_hero.heroData.mRoleData.vip_level.ToString();
    }

    void Update()
    {
        // Example: CurLife 30 and MaxLife 120 give a fillAmount of 0.25. The bar is rewritten only
        // when one of the two numbers differs from the cached pair.
        if (m_MaxRed != m_hero.heroData.CurLife || m_MaxHp != m_hero.heroData.MaxLife)
        {
            m_MaxRed = m_hero.heroData.CurLife;
            m_MaxHp = m_hero.heroData.MaxLife;
            m_bloodImg.fillAmount = (float)m_MaxRed / (float)m_MaxHp;
        }
    }
}
