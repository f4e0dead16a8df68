/*
 * Fills a skill description box from a SkillItemBoxData. Init caches the child widgets. ResetData
 * writes the name, shortcut, icon and description, and sizes the shortcut background to the text
 * length. It also toggles the ultimate marker with its charge effect and switches between two
 * layouts. Weapon skills show a native-size icon and up to two labelled buttons; other skills show
 * a fixed 95×95 icon, the description and the shortcut. The charge effect is created once and
 * afterwards replayed or hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能说明框
/// </summary>
public class SkillItemBox:BaseGO {

    private Text txt_skillName;

    private Image img_skillIcon;
    private Text txt_skillShortCut;
    private Image img_bg_skillShortCut;
    private RectTransform rectTransform_sc;
    private RectTransform rTrans_skillIcon;

    private GameObject go_leftBtn;
    private GameObject go_rightBtn;
    private GameObject go_Shortcut;
    private Transform effectParent;

    private Text txt_leftLabel;
    private Text txt_rightLabel;
    private Text txt_skillDesc;
    private Image img_ultimate;

    /// <summary>
    /// Created lazily the first time an ultimate skill is shown, then reused for later calls.
    /// </summary>
    private UIEffect m_edffect;

    private SkillItemBoxData skillData;

    /// <summary>
    /// Widgets are looked up in Init, which this class never calls itself; ResetData depends on
    /// them already being set.
    /// </summary>
    public SkillItemBox(GameObject go):base(go) {}

    protected override void Init() {
        base.Init();
        txt_skillName = transform.Find("info/skillname").GetComponent<Text>();

        img_skillIcon = transform.Find("info/skillIconBg/icon").GetComponent<Image>();
        rTrans_skillIcon = transform.Find("info/skillIconBg/icon").GetComponent<RectTransform>();
        txt_skillShortCut = transform.Find("info/shortcut/shortcut").GetComponent<Text>();

        go_leftBtn = transform.Find("info/desc/item1").gameObject;
        go_rightBtn = transform.Find("info/desc/item2").gameObject;

        txt_leftLabel = go_leftBtn.transform.Find("Text").GetComponent<Text>();
        txt_rightLabel = go_rightBtn.transform.Find("Text").GetComponent<Text>();

        txt_skillDesc = transform.Find("info/desc/Text").GetComponent<Text>();
        img_ultimate = transform.Find("info/Ultimate").GetComponent<Image>();
        img_bg_skillShortCut = transform.Find("info/shortcut/bg").GetComponent<Image>();
        rectTransform_sc = transform.Find("info/shortcut/bg").GetComponent<RectTransform>();
        go_Shortcut = transform.Find("info/shortcut").gameObject;
        effectParent = transform.Find("effect");
    }

    void ShowEffect() {
        // The first call spawns the effect under effectParent, 148 units above it; later calls
        // replay the existing instance.
        if(m_edffect == null) {
            m_edffect = UIEffect.ShowEffectBefore(effectParent, "ui_chongneng2", new Vector3(0f, 148f, 0f));
        }else {
            m_edffect.Play(false);
        }
    }

    void HideEffect() {
        // Does nothing if no ultimate skill has been shown yet.
        if(m_edffect != null) {
            m_edffect.Hide();
        }
    }

    public void ResetData(SkillItemBoxData data) {
        skillData = data;
        // Null data leaves everything currently displayed untouched, though skillData becomes
        // null.
        if(skillData != null) {
            txt_skillName.text = skillData.skillName;
            txt_skillShortCut.text = skillData.skillShortcut;
            // Width is 8 per character plus 20 padding, so "Q" gives 28 and "Shift" gives 60;
            // skillShortcut must not be null at this point.
            rectTransform_sc.sizeDelta = new Vector2((skillData.skillShortcut.Length * 8) + 20, rectTransform_sc.sizeDelta.y);
            img_skillIcon.SetSprite(ResourceManager.LoadSprite("SkillIcon", skillData.skillIcon));
            txt_leftLabel.text = data.leftBtnDesc;
            txt_rightLabel.text = data.rightBtnDesc;

            if(!ExtendFuncHelper.IsNullOrEmpty(data.skillDesc)) {
                // Descriptions store line breaks as a backslash followed by n; these are turned
                // into real newlines for display.
                txt_skillDesc.text = data.skillDesc.Replace("\\n", "\n");
            }else {
                // Null or empty text is assigned unchanged.
                txt_skillDesc.text = data.skillDesc;
            }

            // A value of 1 picks the yellow marker and any other positive value the blue one. Zero
            // or negative hides both the marker and the effect.
            if(data.ultimateSkill > 0) {
                img_ultimate.gameObject.TrySetActive(true);
                img_ultimate.SetSprite(ResourceManager.LoadSprite("Battle2", data.ultimateSkill == 1 ? "word_skill_yellow" : "word_skill_blue"));
                this.ShowEffect();
            } else {
                img_ultimate.gameObject.TrySetActive(false);
                this.HideEffect();
            }

            if(data.isWeaponSkill) {
                // The icon takes its sprite's size here. The 95×95 size in the other branch resets
                // it when a later non-weapon skill reuses the box.
                img_skillIcon.SetNativeSize();
                txt_skillDesc.gameObject.TrySetActive(false);
                go_Shortcut.TrySetActive(false);

                // The labels were already written above; each button appears only when its text is
                // non-empty.
                if(!ExtendFuncHelper.IsNullOrEmpty(data.leftBtnDesc)) {
                    go_leftBtn.gameObject.TrySetActive(true);
                } else {
                    go_leftBtn.gameObject.TrySetActive(false);
                }

                if(!ExtendFuncHelper.IsNullOrEmpty(data.rightBtnDesc)) {
                    go_rightBtn.gameObject.TrySetActive(true);
                } else {
                    go_rightBtn.gameObject.TrySetActive(false);
                }

            } else {
                // Replaces any native size left behind by an earlier weapon-skill call.
                rTrans_skillIcon.sizeDelta = new Vector2(95f, 95f);
                txt_skillDesc.gameObject.TrySetActive(true);
                go_Shortcut.TrySetActive(true);
                go_leftBtn.gameObject.TrySetActive(false);
                go_rightBtn.gameObject.TrySetActive(false);
            }
        }
    }
}

/// <summary>
/// Plain value holder read by SkillItemBox.ResetData. heroId and skillId are stored but not read by
/// SkillItemBox. In ultimateSkill, 0 means none, 1 means yellow and other positive values mean
/// blue.
/// </summary>
public class SkillItemBoxData {
    public string skillIcon;
    public string skillShortcut;
    public string skillName;
    public string skillDesc;
    public string leftBtnDesc;
    public string rightBtnDesc;
    public int heroId;
    public int skillId;
    public int ultimateSkill;
    public bool isWeaponSkill;

    public SkillItemBoxData() { }

    /// <summary>
    /// Note the argument order: isWeaponSkill comes before ultimateSkill, the reverse of the field
    /// declarations.
    /// </summary>
    public SkillItemBoxData(string skillIcon, string skillShortcut, string skillName, string skillDesc, string leftBtnDesc, string rightBtnDesc, int heroId, int skillId, bool isWeaponSkill, int ultimateSkill) {
        this.heroId = heroId;
        this.skillId = skillId;
        this.skillIcon = skillIcon;
        this.skillShortcut = skillShortcut;
        this.skillName = skillName;
        this.skillDesc = skillDesc;
        this.leftBtnDesc = leftBtnDesc;
        this.rightBtnDesc = rightBtnDesc;
        this.isWeaponSkill = isWeaponSkill;
        this.ultimateSkill = ultimateSkill;
    }
}
