/*
 * Shows a hero's skill list in a popup. OnShow takes a ConfigHeroLine from the first panel
 * parameter, resolves each id in its SkillDispArr through the skill table into m_SkillInfoList,
 * and hands that list to a DataGrid as an array. Init sets up the grid, which fills one
 * SkillInfoRender per entry with name, description and icon. Clicking btnOk hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 显示技能信息
/// </summary>
public class PanelSkillInfo : BasePanel
{
    private  Image           bg; // 因为图片锚点调整及资源替换，图片多出的宽度会拉伸左右两边
    private  Text           text_Name;       // 名字
    private  Text           text_SkillDes;   // 技能描述
    private  GameObject     skillPrefab;     // 技能组件
    private  Image          image_Type;      // 定位类型
    private  GameObject     btnOk;
    DataGrid                grid;
    List<TDSSKillInfo>      m_SkillInfoList = new List<TDSSKillInfo>();

    public PanelSkillInfo()
    {
        SetPanelPrefabPath("UI/SelectHero/PanelSkillInfo");
        // Preloads the prefab plus the SkillIcon and Common2 atlases, which the skill icons and
        // the type image load sprites from.
        AddPreLoadRes("UI/SelectHero/PanelSkillInfo", EResType.UI);
        AddPreLoadRes("Atlas/SkillIcon", EResType.Atlas);
        AddPreLoadRes("Atlas/Common2", EResType.Atlas);
    }

    public override void Init()
    {
        bg = m_tran.Find("Image").GetComponent<Image>();
        text_Name = m_tran.Find("Txt_Name").GetComponent<Text>();
        text_SkillDes = m_tran.Find("Txt_SkillDes").GetComponent<Text>();
        image_Type = m_tran.Find("Image_Type").GetComponent<Image>();
        skillPrefab = m_tran.Find("skills/go").gameObject;
        btnOk = m_tran.Find("btnOk").gameObject;
        // SetItemRender pairs the skills/go child template with SkillInfoRender, whose OnSetData
        // fills each grid entry.
        grid = m_tran.Find("skills").gameObject.AddComponent<DataGrid>();
        grid.SetItemRender(skillPrefab, typeof(SkillInfoRender));
    }

    public void UpdateView()
    {

    }

    public override void InitEvent()
    {
        UIEventListener.Get(btnOk).AddClickListener(OkClick);
    }

    void OkClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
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
        ConfigHeroLine tData = m_params[0] as ConfigHeroLine;
        // Cleared first so that showing the panel again does not add to the previous hero's
        // skills.
        m_SkillInfoList.Clear();
        for (int i = 0; i < tData.SkillDispArr.Length; i++)
        {
            CreateMySkill(tData.SkillDispArr[i]);
        }

        grid.Data = m_SkillInfoList.ToArray();

        text_Name.text = tData.DispName;
        text_SkillDes.text = tData.TypeDes;
        // The sprite name is heroTypeSmall_ plus the hero's Type, so Type 2 gives heroTypeSmall_2
        // from Common2.
        image_Type.SetSprite(ResourceManager.LoadSprite("Common2", "heroTypeSmall_" + tData.Type), "");
        image_Type.SetNativeSize();

        // Up to three skills fit the 769-wide background, and four or more widen it to 891; the
        // height stays 431.
        if (m_SkillInfoList.Count <= 3)
            bg.rectTransform.sizeDelta = new Vector2(769, 431);
        else
            bg.rectTransform.sizeDelta = new Vector2(891, 431);
    }

    void CreateMySkill(int skillId)
    {
        // Id 0 marks an empty slot and is skipped silently. Ids missing from the skill table are
        // logged and skipped, so the grid can have fewer entries than SkillDispArr.
        if (skillId == 0)
            return;
        TDSSKillInfo myAbility = SGlobalConfig.skill.GetLine(skillId);

        if (myAbility == null)
        {
            Logger.Error("未配置技能:" + skillId);
            return;
        }
        m_SkillInfoList.Add(myAbility);
    }

    public override void Update()
    {
    }
}

public class SkillInfoRender : ItemRender
{
    Image img_icon;
    Text txt_name;
    Text txt_des;

    public override void Awake()
    {
        img_icon = m_tran.Find("Icon").GetComponent<Image>();
        txt_name = m_tran.Find("Txt_Name").GetComponent<Text>();
        txt_des = m_tran.Find("Txt_Des").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        // The data is one TDSSKillInfo from m_SkillInfoList, and the icon comes from the preloaded
        // SkillIcon atlas.
        TDSSKillInfo myAbility = data as TDSSKillInfo;
        txt_name.text = myAbility.Name;
        txt_des.text = myAbility.SkillDesc;
        img_icon.SetSprite(ResourceManager.LoadSprite("SkillIcon", myAbility.SkillIcon), "");
    }
}
