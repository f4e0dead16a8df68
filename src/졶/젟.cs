namespace 졶
{
	/// <summary>
	/// The logged-in player under the names the obfuscated code uses; the data is PlayerSystem's.
	/// </summary>
	public static class 젟
	{
		/// <summary>The player's role data.</summary>
		public static RoleData 젮종
		{
			get { return PlayerSystem.roleData; }
		}

		/// <summary>The player's id.</summary>
		public static long 젮졥
		{
			get { return PlayerSystem.roleId; }
		}

		/// <summary>The player's credit score (toc_player_credit_data).</summary>
		public static int 젮졎
		{
			get { return Game.PlayerProxy.credit; }
		}

		/// <summary>Time stamp of the last entry into a battle from the hall.</summary>
		public static int 젮젺;
	}
}
