/*
 * Singleton that owns drops and scene items. Server messages feed DropItems, DelDropItem and
 * AddSceneItem. Drops are taken from per-drop-ID pools, kept by uid while active and ticked in
 * Update, which returns expired ones to their pool; scene items are kept by uid and ticked there
 * as well. Loading a battle scene retries resource loads for everything held, and leaving the
 * scene destroys everything and empties every collection. PickUpDropItem sends a pick-up request
 * for the current main drop.
 */
using Assets.Scripts.Game;
using UnityEngine;
using System.Collections.Generic;


public partial class SDropItemManager
{
    static ConfigDropItem m_dropItemConfig;
    public static SDropItemManager singleton;
    /// <summary>
    /// A second instance logs an error but still replaces the singleton, and each instance
    /// registers its own scene listeners.
    /// </summary>
    public SDropItemManager()
    {
        if (singleton != null)
        {
            Logger.Error("DropItemManager is singleton!");
        }
        singleton = this;
        m_activeDropItemDic = new Dictionary<int, SDropBase>();
        m_deactiveDropItemDic1 = new Dictionary<int, List<SDropBase>>();
        m_deactiveDropItemlist = new List<SDropBase>();

        m_sceneItems = new Dictionary<int, SSceneItemBase>();

        GameDispatcher.AddEventListener("game_battle_scene_loaded", OnBattleSceneInitFin);
        GameDispatcher.AddEventListener("game_exit_battle_scene", OnExitSceneHandler);
    }

    /// <summary>
    /// Dispatches the pre-pickup event and sends the uid only when a main drop exists, then clears
    /// the main drop in every case.
    /// </summary>
    public void PickUpDropItem()
    {
        if (mainDropItem != null)
        {
            GameDispatcher.Dispatch("dropsys_pre_pickup", mainDropItem);
            NetLayer.Send(new tos_fight_pickup_drop_item
            {
                uid = (mainDropItem != null) ? mainDropItem.uID : -1,
            });
        }
        mainDropItem = null;
    }

    //主武器
    DropItem mainDropItem = null;
    ProgressBarProp m_pickupProgress;

    int MainDropItemUID
    {
        get
        {
            if (mainDropItem == null)
            {
                return -1;
            }
            return mainDropItem.uID;
        }
    }

    /// <summary>
    /// Pickable only when the main drop's weapon entry has the Area subtype and the drop is not
    /// moving.
    /// </summary>
    public bool IsPickable
    {
        get { return IsDropItemMainWeapon && (mainDropItem != null && !mainDropItem.isMoving); }
    }
    public bool IsDropItemMainWeapon
    {
        get
        {
            if (mainDropItem == null)
            {
                return false;
            }
            ConfigItemWeaponSkinLine item = ItemDataManager.GetItemWeapon(mainDropItem.dropID);
            if (item == null)
            {
                return false;
            }
            return item.SubType == GlobalConst.HaloItemType.Area;
        }
    }
    Dictionary<int, SDropBase> m_activeDropItemDic;
    //回收的物品缓存
    Dictionary<int, List<SDropBase>> m_deactiveDropItemDic1;
    List<SDropBase> m_deactiveDropItemlist;

    /// <summary>
    /// Reuses the last pooled instance for this drop ID, or creates a new one. Each new instance is
    /// also added to m_deactiveDropItemlist, so that list holds every instance made here, active or
    /// pooled, for DestoryDropItems.
    /// </summary>
    SDropBase AddDropItem(int dropID)
    {
        List<SDropBase> temporyList = null;
        m_deactiveDropItemDic1.TryGetValue(dropID, out temporyList);
        if (temporyList == null)
        {
            temporyList = new List<SDropBase>();
            m_deactiveDropItemDic1.Add(dropID, temporyList);
        }
        SDropBase dropItem;
        int topIndex = (temporyList.Count - 1);
        if (topIndex != -1)
        {
            dropItem = temporyList[topIndex];
            temporyList.RemoveAt(topIndex);
        }
        else
        {
            dropItem = new SDropBase();
            m_deactiveDropItemlist.Add(dropItem);
        }
        return dropItem;
    }
    /// <summary>
    /// Disables the collider, pushes the item onto its drop-ID pool and releases it. Removing it
    /// from the active dictionary is left to the caller.
    /// </summary>
    public void DeactiveItem(SDropBase dropItem)
    {
        if (dropItem == null)
        {
            return;
        }
        dropItem.enabled = false;
        List<SDropBase> temporyList = null;
        m_deactiveDropItemDic1.TryGetValue(dropItem.dropID, out temporyList);
        if (temporyList == null)
        {
            temporyList = new List<SDropBase>();
            m_deactiveDropItemDic1.Add(dropItem.dropID, temporyList);
        }
        temporyList.Add(dropItem);

        dropItem.Release();
    }

    List<SDropBase> removeItems = new List<SDropBase>();
    public void Update()
    {
        // The values are copied into a list first because DeactiveItem and Remove change the
        // dictionary, which a foreach over it would not allow.
        removeItems.Clear();
        foreach (SDropBase item in m_activeDropItemDic.Values)
        {
            removeItems.Add(item);
        }
        for (int i = 0; i < removeItems.Count; i++)
        {
            SDropBase item = removeItems[i];
            item.Update();
            if (item.IsDeactive())
            {
                DeactiveItem(item);
                m_activeDropItemDic.Remove(item.uID);
            }
        }

        //更新场景物件
        foreach (SSceneItemBase item in m_sceneItems.Values)
        {
            item.Update();
        }
    }
    #region 服务器指令
    static void Toc_fight_drop_list(toc_fight_drop_list dropList)
    {
        for (int i = 0; i < dropList.drop_list.Length; i++)
        {
            p_drop_item_toc item = dropList.drop_list[i];
            // The drop is raised 0.05 above the server y.
            singleton.DropItems(item.uid, item.item_id, 
            new Vector3()
                {
                    x = item.pos[0],
                    y = item.pos[1] + 0.05f,
                    z = item.pos[2]
                }, item.disappear_cd);
        }
    }
    static void Toc_fight_add_drop_item(toc_fight_add_drop_item addDropItem)
    {
        singleton.DropItems(addDropItem.drop.uid, addDropItem.drop.item_id, 
            new Vector3()
            {
                x = addDropItem.drop.pos[0],
                y = addDropItem.drop.pos[1] + 0.05f,
                z = addDropItem.drop.pos[2]
            }, 0);
    }

    static void Toc_fight_del_drop_item(toc_fight_del_drop_item delDropItem)
    {
        singleton.DelDropItem(delDropItem);
    }


    static void Toc_fight_scene_items(toc_fight_scene_items proto)
    {

        singleton.AddSceneItem(proto.scene_item);
    }

    static void Toc_fight_total_scene_items(toc_fight_total_scene_items proto)
    {

        for (int i = 0; i < proto.list.Length; i++)
        {
            singleton.AddSceneItem(proto.list[i]);
        }
    }
    #endregion
    #region 掉落物品
    /// <summary>
    /// Shows a drop the server announced: a pooled item for its drop ID, with the first model of
    /// its config row. A uid already shown or a drop ID missing from the table is ignored.
    /// </summary>
    internal void DropItems(int uid, int dropID, Vector3 pos, float disappearCd)
    {
        if (m_activeDropItemDic.ContainsKey(uid))
        {
            return;
        }
        // The drop table is looked up once and cached in a static field.
        if (m_dropItemConfig == null)
        {
            m_dropItemConfig = ConfigManager.GetConfig<ConfigDropItem>();
        }
        ConfigDropItemLine line = m_dropItemConfig.GetLine(dropID);
        if (line == null || line.ModePath == null || line.ModePath.Length == 0)
        {
            Logger.Error("DropItems: no drop config " + dropID);
            return;
        }
        SDropBase dropItem = AddDropItem(dropID);
        dropItem.Init(uid, dropID, pos, line.ModePath[0], line);
        m_activeDropItemDic.Add(uid, dropItem);
    }

    /// <summary>
    /// Unknown uids are ignored. The delete event is dispatched before pooling so listeners still
    /// see the item, and the main drop is cleared if it was this one.
    /// </summary>
    internal void DelDropItem(toc_fight_del_drop_item toc)
    {
        int uid = toc.uid;
        if (!m_activeDropItemDic.ContainsKey(uid))
        {
            return;
        }

        SDropBase dropItem = m_activeDropItemDic[uid];
        GameDispatcher.Dispatch("dropsys_del_drop", dropItem);
        DeactiveItem(dropItem);
        m_activeDropItemDic.Remove(uid);
        if (dropItem.dropItemConfigLine.DropType != "weapon" &&
            dropItem.dropItemConfigLine.DropType != "bomb")
        {
            AudioManager.PlayFightUISound("levelUp");
        }

        if (uid == MainDropItemUID)
        {
            mainDropItem = null;
        }

        // For the bomb drop ID with a nonzero from, that value is recorded as the bomb holder.
        if (dropItem.dropID == (int)GlobalConst.DropType.Bomb && toc.from != 0)
        {
            Lanratix.FightManager.Instance.bombHolder = toc.from;
            Logger.Log("PickUpDropItem bombHolder = {0}", toc.from);
        }
    }

    /// <summary>
    /// Loads are skipped until the battle scene is initialized, so every held item retries its load
    /// here.
    /// </summary>
    void OnBattleSceneInitFin()
    {
        ReloadActiveDropItemRes();
        ReloadSceneItemList();
    }
    void OnExitSceneHandler()
    {
        DestoryDropItems();
        DestorySceneItems();
    }

    void ReloadActiveDropItemRes()
    {
        foreach (SDropBase dropItem in m_activeDropItemDic.Values)
        {
            dropItem.ReloadRes();
        }
    }

    /// <summary>
    /// Pools every active drop without destroying any object.
    /// </summary>
    public void ClearDropItems()
    {
        foreach (SDropBase dropItem in m_activeDropItemDic.Values)
        {
            DeactiveItem(dropItem);
        }
        m_activeDropItemDic.Clear();
    }
    /// <summary>
    /// Destroys every instance ever created, pooled or active, and empties all three collections.
    /// </summary>
    public void DestoryDropItems()
    {
        for (int i = 0; i < m_deactiveDropItemlist.Count; i++)
        {
            SDropBase dropItem = m_deactiveDropItemlist[i];
            dropItem.Destory();
        }
        m_deactiveDropItemlist.Clear();
        m_deactiveDropItemDic1.Clear();
        m_activeDropItemDic.Clear();
    }
    #endregion
    #region 场景物件

    //场景物件字典
    Dictionary<int, SSceneItemBase> m_sceneItems;
    /// <summary>
    /// Unknown config rows are ignored. A new uid is created by type: HPBag makes a blood bag with
    /// a cooldown, Attr_Boost makes a timed item, and other types are not added. An existing HPBag
    /// uid only updates its cooldown. In both HPBag paths a sound plays when the main hero is the
    /// taker.
    /// </summary>
    internal void AddSceneItem(p_scene_item_toc toc)
    {
        ConfigSSceneItemLine scfg = ConfigManager.GetConfig<ConfigSSceneItem>().GetLine(toc.item_id);
        if (scfg == null)
        {
            return;
        }
        SSceneItemBase item = GetSceneItem(toc.uid);
        if (item == null)
        {
            // A new item needs at least three position values.
            if (toc.pos.Length < 3)
            {
                Logger.Error("DropSceneItems Error! toc.pos.Length:" + toc.pos.Length);
                return;
            }
            if (scfg.ItemType == (int)GlobalConst.SceneItemType.HPBag)
            {
                SSceneBloodBag bag = new SSceneBloodBag();
                bag.Init(toc.uid, toc.item_id, new Vector3(toc.pos[0], toc.pos[1], toc.pos[2]), toc.owner);
                bag.UpdateCD(toc.cd);
                m_sceneItems.Add(toc.uid, bag);

                var actor = 졶.WorldManager.singleton.GetHero(toc.take_actor);
                if (actor != null && actor.isHeroMain == true)
                {
                    actor.PlaySoundFx("background/system/hpbag", false);
                }

            }
            else if (scfg.ItemType == (int)GlobalConst.SceneItemType.Attr_Boost)
            {
                SSceneItem item1 = new SSceneItem();
                item1.Init(toc.uid, toc.item_id, new Vector3(toc.pos[0], toc.pos[1], toc.pos[2]), toc.owner);
                m_sceneItems.Add(toc.uid, item1);
            }
        }
        else
        {
            if (scfg.ItemType == (int)GlobalConst.SceneItemType.HPBag)
            {
                SSceneBloodBag sceneCdItem = item as SSceneBloodBag;
                if (sceneCdItem != null)
                {
                    sceneCdItem.UpdateCD(toc.cd);
                }

                var actor = 졶.WorldManager.singleton.GetHero(toc.take_actor);
                if (actor != null && actor.isHeroMain == true)
                {
                    actor.PlaySoundFx("background/system/hpbag", false);
                }
            }
        }
    }
    SSceneItemBase GetSceneItem(int sceneItemUID)
    {
        SSceneItemBase sceneItem = null;
        m_sceneItems.TryGetValue(sceneItemUID, out sceneItem);
        return sceneItem;
    }
    void ReloadSceneItemList()
    {
        foreach (SSceneItemBase item in m_sceneItems.Values)
        {
            if (item != null)
            {
                item.ReloadRes();
            }
        }
    }
    public void DestorySceneItems()
    {
        foreach (SSceneItemBase item in m_sceneItems.Values)
        {
            if (item != null)
            {
                item.Destory();
            }
        }
        m_sceneItems.Clear();
    }
    #endregion

}
