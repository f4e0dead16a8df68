/*
 * Shows the paid chat-mute options for one target player and sends a mute request for the option
 * that is picked. OnShow takes the player id and name from the panel parameters. It parses the
 * "ban_chat_cost" config string into BanData rows stamped with that player and hands them to the
 * grid, which draws each row through ItemBan. Clicking a row's button asks for confirmation,
 * checks that the player has enough of the row's currency, and then sends the request with the
 * row's 1-based position as its config id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PanelBanChat : BasePanel
{
    
    public PanelBanChat()
    {
        SetPanelPrefabPath("UI/Main/PanelBanChat");
        AddPreLoadRes("UI/Main/PanelBanChat", EResType.UI);
    }

    #region Data
    /// <summary>
    /// One row per config entry; the target player's id and name are copied in so each item can
    /// build its request without reaching back to the panel.
    /// </summary>
    public class BanData
    {
        public int moneyid;
        public int seconds;
        public int cost;
        public string icon;
        public long playerid;
        public int configid;
        public string playerName;
    }
    #endregion

    #region UI
    private DataGrid m_bangrid;
    #endregion

    private long playerid;
    private string playerName;

    #region Common
    public override void Init()
    {
        // The grid component is added at runtime to the content node, and the ItemBan template is
        // a child of that same node.
        m_bangrid = m_tran.Find("bg/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_bangrid.SetItemRender(m_tran.Find("bg/ScrollDataGrid/content/ItemBan").gameObject, typeof(ItemBan));
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("close").gameObject).onPointerClick += (go, e) =>
        {
            HidePanel();
        };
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
        // playerid, name
        if (HasParams(1))
        {
            // If no parameters are passed, playerid and playerName keep the values from the
            // previous show.
            playerid = (long)m_params[0];
            playerName = m_params[1].ToString();
        }
        // The rows are rebuilt on every show, so each one carries the current target player.
        m_bangrid.Data = ExchangeMiscToBandata(ConfigMisc.GetValue("ban_chat_cost")).ToArray();
    }

    /// <summary>
    /// Entries are separated by ';' and each one is "seconds#moneyid#cost#icon". For example,
    /// "60#0#0#a;3600#2#50#b" yields two rows with configid 1 and 2, and the first of them is free.
    /// Every entry needs at least four fields, with the first three numeric, or Convert or the
    /// array index throws, so the string must not end in ';'.
    /// </summary>
    private List<BanData> ExchangeMiscToBandata(string str)
    {
        string[] strlist = str.Split(';');
        List<BanData> bandata = new List<BanData>();

        for (int i = 0; i < strlist.Length; i++)
        {
            string[] a = strlist[i].Split('#');
            BanData data = new BanData();
            data.seconds = Convert.ToInt32(a[0]);
            data.moneyid = Convert.ToInt32(a[1]);
            data.cost = Convert.ToInt32(a[2]);
            data.icon = a[3];
            data.playerid = playerid;
            // The id is the entry's position plus one, so the order in the config decides which
            // cfg_id is sent to the server.
            data.configid = i + 1;
            data.playerName = playerName;
            bandata.Add(data);
        }
        return bandata;
    }

    public override void Update()
    {
    }
    #endregion

    #region Handler
    /// <summary>
    /// Ignores the message content and only shows a three-second "Muted" tip.
    /// </summary>
    private static void Toc_player_ban_chat(toc_player_ban_chat data)
    {
        UIManager.ShowTipText("Muted", Vector4.zero, Vector2.zero, 3);
    }
    #endregion

    #region ItemRender
    class ItemBan : ItemRender
    {
        Image icon;
        Text cost;
        Text banTime;
        Image moneyIcon;
        GameObject freeGo;
        GameObject costGo;

        BanData info;
        public override void Awake()
        {
            icon = m_tran.Find("icon").GetComponent<Image>();
            cost = m_tran.Find("cost").GetComponent<Text>();
            moneyIcon = m_tran.Find("cost/money").GetComponent<Image>();
            freeGo = m_tran.Find("Text").gameObject;
            costGo = m_tran.Find("cost").gameObject;
            banTime = m_tran.Find("Button/Text").GetComponent<Text>();

            UGUIClickHandler.Get(m_tran.Find("Button").gameObject).onPointerClick += (go, e) =>
            {
                BtnBan();
            };
        }

        public void BtnBan()
        {
            // BanPlayer runs only after the dialog is confirmed and CheckMoneyEnough has accepted
            // the cost in the currency mapped from moneyid.
            UIManager.ShowTipPanel(string.Format("Are you sure to spend {0}{1} to mute <color=orange>{2}</color>", info.cost, ItemDataManager.GetItem(info.moneyid).DispName, info.playerName), () =>
              {
                  ItemDataManager.CheckMoneyEnough(info.cost, ()=> 
                  {
                      BanPlayer(); 
                  }, ItemDataManager.GetMoneyType(info.moneyid));
              }, null, true, true);
        }

        public void BanPlayer()
        {
            // The config id is narrowed to a byte for the message.
            NetLayer.Send(new tos_player_ban_chat() { cfg_id = (byte)info.configid, player_id = info.playerid });
        }

        protected override void OnSetData(object data)
        {
            info = data as BanData;
            icon.SetSprite(ResourceManager.LoadIcon(info.icon));
            icon.SetNativeSize();
            // A moneyid of 0 marks a free option: the free label is shown and the cost group, with
            // its currency icon and amount, is hidden.
            if (info.moneyid != 0)
            {
                freeGo.TrySetActive(false);
                costGo.TrySetActive(true);
                moneyIcon.SetSprite(ResourceManager.LoadIcon(ItemDataManager.GetItem(info.moneyid).Icon));
                cost.text = info.cost.ToString();
            }
            else
            {
                freeGo.TrySetActive(true);
                costGo.TrySetActive(false);
            }
            banTime.text = string.Format("Mute {0}", GetTime(info.seconds));
        }

        /// <summary>
        /// Uses integer division, so the result is truncated: 90 gives "1min(s)" and 5400 gives "1
        /// hr", while negative values take the seconds branch.
        /// </summary>
        string GetTime(int second)
        {
            string timestr = "";

            if (second < 60)
                return string.Format("{0} sec", second);
            else if (second >= 60 && second < 3600)
                return string.Format("{0}min(s)", (second / 60));
            else if (second >= 3600)
                return string.Format("{0} hr", (second / 3600));

            return timestr;
        }
    }
    #endregion
}
