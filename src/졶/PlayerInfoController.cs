/*
 * Sends the player's cash-gain, lottery, lottery-rank and points-exchange requests through
 * NetClient.Send, and handles the lottery reply.
 */
using UnityEngine;
using DG.Tweening;


namespace 졶
{
    class PlayerInfoController : Singleton<PlayerInfoController>
    {
        public string lotteryRankJsonData;
        public string consumeRankJsonData;
        public byte[] backFile;
        public string seasonTVUrl;

        /// <summary>
        /// 查看排行荣耀元记录
        /// </summary>
        public void ReqCashGainInfo()
        {
            NetClient.Send(new tos_player_cash_gain_info());
        }

        /// <summary>
        /// 抽奖
        /// </summary>
        public void ReqLottery(int isCostOrFree = 0)
        {
            // A positive lottery_type first resets ItemDataManager's temporary added-item record
            // for the lottery reason and then sends the request. A value of 0 sends the request
            // alone.
            if (isCostOrFree > 0)
            {
                ItemDataManager.ResetTempAddedRecord(ItemDataManager.UPDATE_REASON_LOTTERY);
            }
            NetClient.Send(new tos_player_lottery()
            {
                lottery_type = isCostOrFree
            });
        }

        /// <summary>
        /// 抽奖排行
        /// </summary>
        public void ReqLotteryRank()
        {
            NetClient.Send(new tos_player_get_lottery_rank());
        }


        /// <summary>
        /// 屠杀积分兑换
        /// </summary>
        public void ReqExchangePoints(int id)
        {
            NetClient.Send(new tos_player_exchange_points()
            {
                id = id
            });
        }

        /// <summary>
        /// Writes free_times to 젿.졶 under LotteryFree, but only when it differs from the value 젿.졶
        /// currently returns for that key.
        /// </summary>
        static void Toc_player_lottery(toc_player_lottery data)
        {
            //防止抽完不刷新
            if (젿.졶("LotteryFree") != data.free_times)
            {
                젿.졶("LotteryFree", data.free_times, true);
            }
        }
    }
}
