/*
 * Renders one tutor-level privilege entry: a title, an experience bonus as a percentage, a count,
 * two level badges and up to four reward slots. Awake caches the widgets and gives each reward
 * slot a tip callback. The callbacks read m_itemCfgs only when a tip is requested, so they reflect
 * whatever SetItemIcons stored last. OnSetData hides all slots, then SetItemIcons fills and
 * reveals each slot whose item config is found and allowed for the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMasterPrivilege : ItemRender
{
    ConfigMasterLine m_info;
    Text m_count;
    Text m_addexp;
    Text m_duration;
    Image m_Level;
    Image m_Level1;
    GameObject[] m_GameObjArray;

    /// <summary>
    /// Indexed like the reward slots; entry i backs slot i's tip, and a null entry means that slot
    /// has no tip data.
    /// </summary>
    public ConfigItemLine[] m_itemCfgs = new ConfigItemLine[4];

    public override void Awake()
    {
        var trans = this.transform;

        m_count = trans.Find("up/privilege/item_list/item1/content").GetComponent<Text>();
        m_addexp = trans.Find("up/privilege/item_list/item2/content").GetComponent<Text>();
        m_duration = trans.Find("up/privilege/item_list/item4/content").GetComponent<Text>();
        m_Level = trans.Find("up/master_level/Image").GetComponent<Image>();
        m_Level1 = trans.Find("down/master_level/Image").GetComponent<Image>();

        m_GameObjArray = new GameObject[4];

        // Slots are the children item1 to item4; array index i holds item(i+1).
        for (int i = 0; i < m_GameObjArray.Length; i++)
        {
            m_GameObjArray[i] = trans.Find("down/reward/item_list/item" + (i + 1)).gameObject;
        }

        // The four callbacks differ only in index. Each returns the item's display name and
        // description, or null when its slot has no config.
        MiniTipsManager.get(m_GameObjArray[0]).miniTipsDataFunc = delegate ( GameObject go) {
            if (m_itemCfgs[0] != null)
            {
                return new MiniTipsData()
                {
                    name = m_itemCfgs[0].DispName,
                    dec = m_itemCfgs[0].Desc,
                };
            }
            return null;
        };
        MiniTipsManager.get(m_GameObjArray[1]).miniTipsDataFunc = delegate ( GameObject go) {
            if (m_itemCfgs[1] != null)
            {
                return new MiniTipsData()
                {
                    name = m_itemCfgs[1].DispName,
                    dec = m_itemCfgs[1].Desc,
                };
            }
            return null;
        };
        MiniTipsManager.get(m_GameObjArray[2]).miniTipsDataFunc = delegate ( GameObject go) {
            if (m_itemCfgs[2] != null)
            {
                return new MiniTipsData()
                {
                    name = m_itemCfgs[2].DispName,
                    dec = m_itemCfgs[2].Desc,
                };
            }
            return null;
        };
        MiniTipsManager.get(m_GameObjArray[3]).miniTipsDataFunc = delegate ( GameObject go) {
            if (m_itemCfgs[3] != null)
            {
                return new MiniTipsData()
                {
                    name = m_itemCfgs[3].DispName,
                    dec = m_itemCfgs[3].Desc,
                };
            }
            return null;
        };
    }

    protected override void OnSetData(object data)
    {
        //清空
        for (int i = 0; i < m_GameObjArray.Length; i++)
        {
            ExtendFuncHelper.TrySetActive(m_GameObjArray[i], false);
        }

        ConfigMasterLine info = data as ConfigMasterLine;
        m_info = info;
        m_count.text = info.Title;
        // AddExp is shown with a percent sign, so a value of 20 displays as "20%".
        m_addexp.text = string.Format("{0}%", info.AddExp);
        m_duration.text = info.Count.ToString();
        // The badge sprite name is "yellow_" plus the level, so Level 3 loads yellow_3. Both
        // badges use the same sprite.
        ExtendFuncHelper.SetSprite(m_Level, ResourceManager.LoadSprite("Common", "yellow_" + info.Level));
        ExtendFuncHelper.SetSprite(m_Level1, ResourceManager.LoadSprite("Common", "yellow_" + info.Level));

        SetItemIcons(info.Reward);
    }

    /// <summary>
    /// Reward index i drives slot i, so the reward list must hold no more than four entries.
    /// </summary>
    private void SetItemIcons(ItemInfo[] itemList)
    {
        for (int i = 0; i < itemList.Length; i++)
        {
            ConfigItemLine cfg = ItemDataManager.GetItem(itemList[i].ID);
            // An item with no config is skipped, and its slot stays hidden.
            if (cfg == null)
                continue;

            // CORPS-type rewards are skipped, leaving their slot hidden, unless the player has
            // joined a corps.
            if (cfg.Type == "CORPS" && !CorpsDataManager.IsJoinCorps())
            {
                continue;
            }

            m_itemCfgs[i] = cfg;

            ExtendFuncHelper.TrySetActive(m_GameObjArray[i], true);

            var icon = m_GameObjArray[i].transform.Find("icon").GetComponent<Image>();
            var num = m_GameObjArray[i].transform.Find("num").GetComponent<Text>();
            var desc = m_GameObjArray[i].transform.Find("desc").GetComponent<Text>();

            ExtendFuncHelper.SetSprite(icon, ResourceManager.LoadIcon(cfg.Icon), cfg.SubType);
            // SetNativeSize runs first, but the size set just below always overrides it: 80 by 51
            // for item 5004 and 75 by 75 for every other item.
            icon.SetNativeSize();
            if (cfg.ID == 5004)
            {
                icon.rectTransform.sizeDelta = new Vector2(80f, 51f);
            }
            else
            {
                icon.rectTransform.sizeDelta = new Vector2(75f, 75f);
            }
         

            // The count is shown as is; the display name comes from the item config.
            num.text = string.Format("{0}", itemList[i].cnt.ToString());
            desc.text = string.Format("{0}", cfg.DispName);
           
            // The slot background is chosen by item grade, so Grade 2 loads item_cell_bg_2 from
            // the Icon atlas.
            ExtendFuncHelper.SetSprite(m_GameObjArray[i].transform.Find("Image").GetComponent<Image>(), ResourceManager.LoadSprite("Icon", "item_cell_bg_" + m_itemCfgs[i].Grade));
        }
    }
}
