/*
 * Shows what it costs to unlock the hero picked in PanelHero and opens the purchase popup when the
 * unlock button is pressed. Init finds the button, currency icon and price text under the panel
 * root, and InitEvent wires the button to the mall entry for PanelHero.SelectedItemHeroId. OnShow
 * reads that entry, adjusts its first cost through ItemDataManager.GetPrice, shows the result with
 * the matching currency icon, and hides the prop area of the parent PanelHero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelHeroLock : BasePanel {

    private Image m_imgMoney;
    private Text m_txtMoney;
    private Button m_btnUnlock;

    public PanelHeroLock() {
        SetPanelPrefabPath("viewHeroLock");
    }

    public override void Init() {
        m_btnUnlock = m_tran.Find("btnUnlock").GetComponent<Button>();
        m_imgMoney = m_tran.Find("money").GetComponent<Image>();
        m_txtMoney = m_tran.Find("money/Text").GetComponent<Text>();
    }

    public override void InitEvent() {
        m_btnUnlock.Get().Click(OnBtnUnlockClick);
    }

    private void OnBtnUnlockClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData) {
        ConfigMallLine mallline = ItemDataManager.GetMallItem(PanelHero.SelectedItemHeroId);
        if (mallline == null)
            return;
        UIManager.PopPanel<PanelBuyItem>(new object[] { mallline }, true, null, false, LayerType.POP);
    }

    public override void OnShow() {
        p_item heroSkin = ItemDataManager.GetHeroSkin(PanelHero.SelectedHeroId);

        ConfigMallLine mallline = ItemDataManager.GetMallItem(PanelHero.SelectedItemHeroId);
        // Without a mall entry the price text and icon keep whatever an earlier show set.
        if (mallline == null)
        {
            (ParentPanel as PanelHero).SetPropVisible(false);
            return;
        }
        // An entry with an empty CostGroup starts from 0 before GetPrice adjusts it.
        int price = mallline.CostGroup.Length > 0 ? mallline.CostGroup[0].price : 0;
        price = ItemDataManager.GetPrice(mallline, price);
        m_txtMoney.text = price.ToString();
        ExtendFuncHelper.SetSprite(m_imgMoney, ResourceManager.LoadMoneyIcon(mallline.MoneyType));
        m_imgMoney.SetNativeSize();
        (ParentPanel as PanelHero).SetPropVisible(false);
    }

    public override void OnHide()
    {

    }

    public override void OnBack()
    {

    }

    public override void OnDestroy()
    {

    }

    public override void Update()
    {

    }


}
