/*
 * Wraps one battle participant's p_fight_role message. Identity, camp, level and readiness are
 * read from that message on every call. Energy and king sequence are separate values, written by
 * SBattleInfo's UpdateEnergy and UpdateKingSolo.
 */
using UnityEngine;

namespace 졶
{
	public class BattlePlayer
	{
		private p_fight_role roleData;

		private int energy;

		private int kingSeq;

		private int extraData;

		internal BattlePlayer(p_fight_role data)
		{
			roleData = data;
		}

		public int GetId()
		{
			return roleData.id;
		}

		public long GetPid()
		{
			return roleData.pid;
		}

		public string GetName()
		{
			return roleData.name;
		}

		/// <summary>
		/// Ready means the role message's state equals 1.
		/// </summary>
		public bool IsReady()
		{
			return roleData.state == 1;
		}

		public int GetEnergy()
		{
			return energy;
		}

		public void SetEnergy(int value)
		{
			energy = value;
		}

		public int GetKingSeq()
		{
			return kingSeq;
		}

		public void SetKingSeq(int value)
		{
			kingSeq = value;
		}

		[System.Obsolete]
		public int ExtraData
		{
			get
			{
				return extraData;
			}
			set
			{
				extraData = value;
			}
		}

		public int GetLevel()
		{
			return roleData.level;
		}

		public int GetVipLevel()
		{
			return roleData.vip_level;
		}

		public int GetIcon()
		{
			return roleData.icon;
		}

		public int GetCamp()
		{
			return roleData.camp;
		}
	}
}
