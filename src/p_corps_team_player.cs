/*
 * Holds one team member's id and ready flag, which toc_corps_team_info.Load fills.
 */
using System;
public class p_corps_team_player
{
		public Int64 id;
		public bool ready;
}
