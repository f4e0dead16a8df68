/// <summary>
/// Keeps the investment reward entries and the static welfare voucher counters. The constructor
/// registers for level-up events, stores itself as the singleton and builds the entries. UpdateData
/// rebuilds every entry from config, player level and depot items, then requests the server's
/// foundation data. The reply handler marks rewarded entries, recomputes CanGet and CanBuy, sets
/// the Investment bubble and dispatches InvestmentUpdate. Its static handlers go through singleton,
/// so an instance must exist first.
/// </summary>
public class WelfareDataManger
{
    public class InvestmentData
    {
        public ConfigFoundationRewardLine data;
        public int state;
    }

    public static WelfareDataManger singleton = null;

    public bool CanGet;
    public bool CanBuy;
    public static int onlineVoucher;
    public static int onlineVoucherGet;
    public static int signVoucher;
    public static int signVoucherGet;

    public InvestmentData[] InvestmentDatas;
    public p_foundation_info[] info;

    public WelfareDataManger()
    {
        GameDispatcher.AddEventListener("mainplayer_level_up", UpdateData);
        singleton = this;
        Init();
    }

    private void Init()
    {
        CanBuy = false;
        CanGet = false;

        UpdateData();
    }

    /// <summary>
    /// Returns 2 when the depot holds the entry's item and the level reaches TargetLevel. It
    /// returns 1 when the item is held but the level is lower, for example level 20 against a
    /// target of 30. Otherwise the state passes through unchanged.
    /// </summary>
    private int UpdateItemBuyState(ConfigFoundationRewardLine data, int state)
    {
        if(ItemDataManager.GetDepotItem(data.ItemId) != null)
        {
            if (PlayerModel.GetInfo().level >= data.TargetLevel)
            {
                return 2;
            }else
            {
                return 1;
            }
        }else
        {
            return state;
        }
    }

    /// <summary>
    /// Entries the server reports as rewarded become state 3. CanGet is cleared and then
    /// recomputed, but this handler only ever sets CanBuy to true.
    /// </summary>
    static void Toc_player_foundation_data(toc_player_foundation_data data)
    {
        for(int i = 0; i < data.data.Length; ++i)
        {
            for(int j = 0; j < singleton.InvestmentDatas.Length; ++j)
            {
                if(data.data[i].foundation_id == singleton.InvestmentDatas[j].data.ID 
                    && data.data[i].rewarded == true)
                {
                    singleton.InvestmentDatas[j].state = 3;
                }
            }
        }

        singleton.CanGet = false;
        for(int i = 0; i < singleton.InvestmentDatas.Length; ++i)
        {
            if(singleton.InvestmentDatas[i].state == 0)
            {
                singleton.CanBuy = true;
            }
            if(singleton.InvestmentDatas[i].state == 2)
            {
                singleton.CanGet = true;
            }
        }
        GameCore.BubbleManager.SetBubble("Investment", singleton.CanGet);

        GameDispatcher.Dispatch("InvestmentUpdate");
    }

    public void UpdateData()
    {
        ConfigFoundationReward config = ConfigManager.GetConfig<ConfigFoundationReward>();
        InvestmentDatas = new InvestmentData[config.m_dataArr.Length];
        for (int i = 0; i < config.m_dataArr.Length; ++i)
        {
            InvestmentDatas[i] = new InvestmentData();
            InvestmentDatas[i].data = config.m_dataArr[i];
            InvestmentDatas[i].state = 0;
            // The level bounds are inclusive. For example, a range of [10,20] with player level 25
            // gives -1.
            if(PlayerModel.GetInfo().level <= InvestmentDatas[i].data.LevelRange[1] && PlayerModel.GetInfo().level >= InvestmentDatas[i].data.LevelRange[0])
            {
                InvestmentDatas[i].state = 0;
            }
            else
            {
                InvestmentDatas[i].state = -1;
            }

            InvestmentDatas[i].state = UpdateItemBuyState(InvestmentDatas[i].data, InvestmentDatas[i].state);
        }

        NetClient.Send(new tos_player_foundation_data());
    }

    static void Toc_item_new(toc_item_new data)
    {
    }
    
    static void Toc_player_get_foundation_reward(toc_player_get_foundation_reward data)
    {
        // Rebuilding the entries also sends a new data request, and the popup then shows the items
        // rewarded for data.id.
        singleton.UpdateData();
        ConfigFoundationRewardLine line = ConfigManager.GetConfig<ConfigFoundationReward>().GetLine(data.id);
        ConfigRewardLine rewardItem = ConfigManager.GetConfig<ConfigReward>().GetLine(line.Reward);
        PanelRewardItemTipsWithEffect.DoShow(rewardItem.ItemList, false, LayerType.POP);
    }
}
