/*
 * Answers membership queries from a static list of associator records. Records with
 * associator_type 1 count as normal membership and type 2 as high membership, which match the
 * implicit values of MEMBER_NORMAL and MEMBER_HIGH. A record counts only while the current
 * timestamp is strictly below its associator_guarantee. The remain-time methods return the time
 * left on the first matching unexpired record, or TimeSpan.Zero when none qualifies.
 */
using System;
using System.Collections.Generic;

public class MemberManager
{
	public enum MEMBER_TYPE
	{
		MEMBER_NONE,
		MEMBER_NORMAL,
		MEMBER_HIGH
	}

	private static List<p_recharge_associator_info> m_associatorInfos = new List<p_recharge_associator_info>();

	private static void Toc_player_recharge_associator_info(toc_player_recharge_associator_info proto)
	{
	}

	public static bool IsMember()
	{
		for (int i = 0; i < m_associatorInfos.Count; i++)
		{
			// The comparison is strict, so a record whose guarantee equals the current timestamp
			// is already treated as expired.
			if (m_associatorInfos[i].associator_type == 1 && TimeUtil.GetNowTimeStamp() < (long)m_associatorInfos[i].associator_guarantee)
			{
				return true;
			}
		}
		return false;
	}

	public static TimeSpan GetMemberRemainTime()
	{
		for (int i = 0; i < m_associatorInfos.Count; i++)
		{
			if (m_associatorInfos[i].associator_type == 1 && TimeUtil.GetNowTimeStamp() < (long)m_associatorInfos[i].associator_guarantee)
			{
				// Only the first qualifying record in list order is used, even if a later one
				// expires later.
				return TimeUtil.GetRemainTime((uint)m_associatorInfos[i].associator_guarantee);
			}
		}
		return TimeSpan.Zero;
	}

	public static bool IsHighMember()
	{
		for (int i = 0; i < m_associatorInfos.Count; i++)
		{
			if (m_associatorInfos[i].associator_type == 2 && TimeUtil.GetNowTimeStamp() < (long)m_associatorInfos[i].associator_guarantee)
			{
				return true;
			}
		}
		return false;
	}

	public static TimeSpan GetHighMemberRemainTime()
	{
		for (int i = 0; i < m_associatorInfos.Count; i++)
		{
			if (m_associatorInfos[i].associator_type == 2 && TimeUtil.GetNowTimeStamp() < (long)m_associatorInfos[i].associator_guarantee)
			{
				return TimeUtil.GetRemainTime((uint)m_associatorInfos[i].associator_guarantee);
			}
		}
		return TimeSpan.Zero;
	}
}
