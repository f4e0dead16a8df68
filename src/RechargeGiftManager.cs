/*
 * Keeps the latest recharge welfare messages in static fields and answers whether their gifts are
 * available. Each stored message triggers a ui_bubble_change dispatch so listeners can re-query
 * the Has and Is methods. Each of these returns false until its message has arrived.
 */
using UnityEngine;

public class RechargeGiftManager
{
	
	public static void RequestFirstRechargeGift()
	{
        NetClient.Send(new tos_player_first_recharge_welfare());
    }

    static void Toc_player_first_recharge_welfare(toc_player_first_recharge_welfare proto)
    {
        
    }


    public static toc_player_first_recharge_data m_firstRecharge = null;

    static void Toc_player_first_recharge_data(toc_player_first_recharge_data proto)
    {
        m_firstRecharge = proto;
        GameDispatcher.Dispatch("ui_bubble_change");
    }

    public static bool HasTodayFirstRechargeGift()
    {
        if (m_firstRecharge == null)
        {
            return false;
        }
        // Only a tag of exactly 3 counts as an available gift; any other value returns false.
        if (m_firstRecharge.tag == 3)
        {
            return true;
        }
        return false;
    }

    public static toc_player_recharge_welfare_list m_rechargeGiftList = null;

    static void Toc_player_recharge_welfare_list(toc_player_recharge_welfare_list proto)
    {
        m_rechargeGiftList = proto;
        GameDispatcher.Dispatch("ui_bubble_change");
    }


    public static bool HasAccummultiveRechargeGift()
    {
        if (m_rechargeGiftList == null)
        {
            return false;
        }
        // Returns true once the list holds at least one welfare entry.
        if (m_rechargeGiftList.welfares.Length > 0)
        {
            return true;
        }
        return false;
    }

    public static bool m_bFirstPay = false;

    //用来分辨达成赚赚赚活动
    private const int s_idMainEvant = 1;
    
    //判读是否达成，如果活动id对应返回true
    public static bool IsInAccumulativeNew()
    {
        if (m_rechargeGiftList == null)
        {
            return false;
        }

        // Returns true only while the list's stage equals s_idMainEvant, which is 1.
        return m_rechargeGiftList.stage == s_idMainEvant;
    }
    
}
