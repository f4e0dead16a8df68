/*
 * Popup that shows the name of a reward item, passed by id as the first show parameter, with
 * "(Perm.)" appended, and plays a UI effect while it is open. The effect is created on show only
 * if none exists and is destroyed on hide. The OK button destroys the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelFirstRechargeGift : BasePanel {

    Text m_txtEquipName;
    UIEffect m_effect;
    public PanelFirstRechargeGift()
        : base() {
        SetPanelPrefabPath("UI/RechargeGift/PanelFirstRechargeGift");
        AddPreLoadRes("UI/RechargeGift/PanelFirstRechargeGift", EResType.UI);
        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/RechargeGift", EResType.Atlas);
    }

    public override void Init() {
        m_txtEquipName = m_tran.Find("background/txtName").GetComponent<Text>();
    }

    public override void Update() {
    }

    public override void InitEvent() {
        UGUIClickHandler.Get(m_tran.Find("background/btnOK")).onClick = OnClkSure;
    }

    public override void OnShow() {
        if (!HasParams(1)) return;
        // The parameter must be a boxed int, because the cast throws for any other type. An
        // unknown id leaves the previous name text in place.
        int weapon = (int)m_params[0];
        ConfigItemLine itemItemLine = ItemDataManager.GetItem(weapon);
        if (itemItemLine != null){
            m_txtEquipName.text = itemItemLine.DispName + "(Perm.)";
        }
        if (m_effect == null) {
            m_effect = UIEffect.ShowEffect(m_tran, "UI_shouchong_gongxinihuodekuxuanwuqi", new Vector2(23f, 56f));
        }
    }

    public override void OnHide() {
        if (m_effect != null) {
            m_effect.Destroy();
            m_effect = null;
        }
    }

    public override void OnBack() { }

    public override void OnDestroy() { }

    protected void OnClkSure(GameObject target, PointerEventData eventData)
    {
        DestroyPanel();
    }
}
