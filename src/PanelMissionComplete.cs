/*
 * Shows a reward popup that lists the items passed in as parameters. Init hides the template
 * reward_item_0 and turns its parent into a DataGrid that renders rows with
 * MissionRewardItemRender. OnShow plays the effect and a sound, then fills the grid. The sure
 * button hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelMissionComplete : BasePanel
{
    DataGrid m_itemGroup;

    GameObject m_rewardItem0;
    UIEffect m_effect;

    public PanelMissionComplete()
    {
        SetPanelPrefabPath("UI/Mission/PanelMissionComplete");

        AddPreLoadRes("UI/Mission/PanelMissionComplete", EResType.UI);
        AddPreLoadRes("Atlas/Activity", EResType.Atlas);

        AddPreLoadRes("Atlas/Icon", EResType.Atlas);
        AddPreLoadRes("Atlas/Common", EResType.Atlas);
        AddPreLoadRes("Atlas/Bag", EResType.Atlas);
    }
    public override void Init()
    {
        m_rewardItem0 = m_tran.Find("Icon/itemGroup/reward_item_0").gameObject;
        // Hidden before it is registered as the grid's item template.
        ExtendFuncHelper.TrySetActive(m_rewardItem0, false);
        m_itemGroup = m_rewardItem0.transform.parent.gameObject.AddComponent<DataGrid>();
        m_itemGroup.SetItemRender(m_rewardItem0, typeof(MissionRewardItemRender));
        m_effect = UIEffect.ShowEffectAfter(m_tran.Find("Icon"), "UI4_gongxinihuode");
    }
    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("Icon/sure")).onPointerClick += OnSureClick;
    }

    void OnSureClick(GameObject target, PointerEventData eventData)
    {
        HidePanel();
    }

    ItemInfo[] m_itemList;

    public override void Update()
    {
        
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
		Logger.Log("PanelMissionComplete");

        // Without parameters the panel closes at once rather than showing an empty list.
        if (!HasParams(1))
        {
            HidePanel();

            return;
        }
		Logger.Log("PanelMissionComplete len={0}",m_params.Length);
        // The params array itself is cast, so at runtime it must be an ItemInfo[] or the cast
        // throws InvalidCastException.
        m_itemList = GetItems((ItemInfo[])(object)m_params);

        m_effect.Play(false);

        m_itemGroup.Data = m_itemList;

        AudioManager.PlayUISound("fps1/2D/activityBtnClick");
    }

    /// <summary>
    /// Returns a new array with the same items in the same order, logging each id and count; an
    /// empty input gives an empty array.
    /// </summary>
    public static ItemInfo[] GetItems(ItemInfo[] items)
    {
        List<ItemInfo> mergeItems = new List<ItemInfo>();

        for (int i = 0; i < items.Length; i++)
        {
            p_item item = ItemDataManager.GetDepotItem(items[i].ID);
            mergeItems.Add(items[i]);

			Logger.Log("Id ={0}__cnt={1}",items[i].ID,items[i].cnt);
        }

        return mergeItems.ToArray();
    }
}
