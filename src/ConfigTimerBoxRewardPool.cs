/*
 * Lists the item configs inside a timer box's reward pools for UI display. getRewardItems reads
 * the box row, follows each reward ID to its ConfigReward row and adds the ItemDataManager entry
 * for every listed item, in order and keeping repeats.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ConfigTimerBoxRewardPoolLine
{
	public int				TimerBoxItemId;						//本次宝箱奖池对应宝箱物品ID	
	public string[]			RewardIdList;						//本次宝箱奖池包含的奖池ID列表	
}

public class ConfigTimerBoxRewardPool : ConfigBase<ConfigTimerBoxRewardPoolLine>
{
	private ConfigTimerBoxRewardPool():base("TimerBoxItemId"){}

    static List<ConfigItemLine> rewardItems = new List<ConfigItemLine>();
    // 用于显示奖池计时宝箱内奖池的物品（用于ui展示）
    public static List<ConfigItemLine> getRewardItems(int box_item_id)
    {
        // The static list is cleared and refilled on each call, so a caller that keeps the result
        // must copy it before the next call.
        rewardItems.Clear();
        ConfigTimerBoxRewardPoolLine configboxpool = ConfigManager.GetConfig<ConfigTimerBoxRewardPool>().GetLine(box_item_id);

        for (int i = 0; i < configboxpool.RewardIdList.Length; ++i)
        {
            var configReward = ConfigManager.GetConfig<ConfigReward>().GetLine(configboxpool.RewardIdList[i]);
            // Missing or empty rewards are logged and skipped.
            if (null == configReward || configReward.ItemList.Length == 0)
            {
                Logger.Error("ConfigReward 找不到ID=" + configboxpool.RewardIdList[i]);
                continue;
            }
            for (int j = 0; j < configReward.ItemList.Length; j ++ )
            {
                ConfigItemLine configItem = ItemDataManager.GetItem(configReward.ItemList[j].ID);
                rewardItems.Add(configItem);
            }
        }

        return rewardItems;
    }
}
