/*
 * Lists the options for lifting a chat mute on a player. OnShow takes the player id and name from
 * the panel parameters. It reads the cost string for the player's own mute or another player's
 * mute and turns it into BanData rows for the grid. Each ItemBan row shows an icon, a price or a
 * free label, and the unmute duration. Its button asks for confirmation where a cost applies and
 * then sends tos_player_unban_chat with the row's 1-based config id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 解除禁言输入框
/// </summary>
public class PanelUnBanChat : BasePanel
{
    DataGrid m_bangrid;
    private long playerid;
    private string playerName;

    public PanelUnBanChat()
    {
        SetPanelPrefabPath("UI/Main/PanelUnBanChat");
        AddPreLoadRes("UI/Main/PanelUnBanChat", EResType.UI);   
    }

    public override void Init()
    {
        m_bangrid = m_tran.Find("bg/ScrollDataGrid/content").gameObject.AddComponent<DataGrid>();
        m_bangrid.SetItemRender(m_tran.Find("bg/ScrollDataGrid/content/ItemBan").gameObject, typeof(ItemBan));
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_tran.Find("close").gameObject).AddListener((go, eventData) =>
        {
            HidePanel();
        });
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
        // Without parameters, the id and name from the previous show are kept, because these
        // fields are never reset.
        if (HasParams(1))
        {
            playerid = long.Parse(m_params[0].ToString());
            playerName = m_params[1].ToString();
        }

        // The local player's own mute uses a separate cost string from another player's mute.
        if (playerid == PlayerDataManager.Playerid)
        {
            m_bangrid.Data = ExchangeMiscToBandata(ConfigMisc.GetValue("unban_my_chat_cost")).ToArray();

        }
        else
        {
            m_bangrid.Data = ExchangeMiscToBandata(ConfigMisc.GetValue("unban_others_chat_cost")).ToArray();
        }
    }
    /// <summary>
    /// 数据类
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
    /// <summary>
    /// 数据转换
    /// </summary>
    private List<BanData> ExchangeMiscToBandata(string str)
    {
       string[] tempStr =  str.Split(';');
       List<BanData> tempData = new List<BanData>();
        for (int i = 0; i < tempStr.Length; i++)
        {
            string[] tempStrList = tempStr[i].Split ('#');//（时间，货币类型，价格，图片）
            BanData data = new BanData();
            data.seconds = Convert.ToInt32(tempStrList[0]);
            data.moneyid = Convert.ToInt32(tempStrList[1]);
            data.cost = Convert.ToInt32(tempStrList[2]);
            data.icon = tempStrList[3];
            data.playerid = playerid;
            // The 1-based position in the config string becomes cfg_id in the unban request.
            data.configid = i + 1;
            data.playerName = playerName;
            tempData.Add(data);

        }
        return tempData; 
    }


    public override void Update()
    {
        
    }

    private static void Toc_player_unban_chat(toc_player_unban_chat data)
    {
        // Shows a fixed "Unmute" tip without reading the reply's contents.
        TipsManager.Get().ShowText("Unmute", Vector2.zero);
    }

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
            UGUIClickHandler.Get(m_tran.Find("Button").gameObject).AddListener((go, eventData) =>
            {
                BtnBan();
            });
        }

        protected override void OnSetData(object data)
        {
            info = data as BanData;
            icon.SetSprite(ResourceManager.LoadIcon(info.icon));
            icon.SetNativeSize();
            // A money id of 0 shows the free label; any other value shows that item's icon and the
            // cost.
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

            banTime.text = string.Format("Unmute{0}",GetTime(info.seconds));
        }

        /// <summary>
        /// Integer division rounds down: 59 gives "59 sec", 90 gives "1min(s)", and 5400 gives "1
        /// hr".
        /// </summary>
        private string GetTime(int second)
        {
            string str = "";
            if (second < 60)
            {
                return string.Format("{0} sec", second);
            }
            else if (second >= 60 && second < 3600)
            {
                return string.Format("{0}min(s)", (second / 60));
            }
            else if (second >= 3600)
            {
                return string.Format("{0} hr", (second / 3600));
            }
            return str;
        }

        public void BtnBan()
        {
            System.Action action = null;
            System.Action action1 = null;
            // For another player at zero cost the request goes out without a prompt. Unmuting
            // yourself always asks for confirmation, even at zero cost.
            if (info.playerid != PlayerDataManager.Playerid)
            {
                if (info.cost == 0)
                {
                    BanPlayer();
                }
                else
                {
                    var string_data = string.Format("Are you sure to spend {0}{1} to unmute <color=orange>{2}</color>", info.cost, ItemDataManager.GetItem(info.moneyid).DispName,info.playerName);
                    action = () =>
                    {
                        // BanPlayer is passed as the callback, so the request is sent from the
                        // currency check rather than directly from the confirmation.
                        Game.PlayerProxy.CheckDiamondWithVoucher(info.cost, () =>
                        { BanPlayer();}, ItemDataManager.GetMoneyType(info.moneyid));
                    };
                    UIManager.ShowTipPanel(string_data, action, null, true, true);
                }
            }
            else
            {
                var string_data = string.Format("Are you sure to spend {0}{1} to unmute",info.cost, ItemDataManager.GetItem(info.moneyid).DispName, info.playerName);
                action1 = () =>
                {
                    Game.PlayerProxy.CheckDiamondWithVoucher(info.cost, () =>
                    { BanPlayer(); }, ItemDataManager.GetMoneyType(info.moneyid));
                };
                UIManager.ShowTipPanel(string_data, action1, null, true, true);
            }
        }

        public void BanPlayer()
        {
            // configid is cast to byte and sent with the target's id.
            NetManager.Send(new tos_player_unban_chat()
            {
                cfg_id = (byte)info.configid,
                player_id = info.playerid
            });
        }
    }
}
