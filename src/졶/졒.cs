namespace 졶
{
	/// <summary>
	/// Corps activity data under the names the obfuscated code uses; the data and requests are
	/// CorpsTeamManager's.
	/// </summary>
	internal class 졒
	{
		private static CorpsTeamManager manager
		{
			get { return Singleton<CorpsTeamManager>.Instance; }
		}

		/// <summary>Corps mission data (star, tasks).</summary>
		public toc_corps_mission_data 좂졂
		{
			get { return manager.missionData; }
		}

		/// <summary>Corps lottery counts.</summary>
		public toc_corps_getlotterycounts 좂젞
		{
			get { return manager.lotteryCounts; }
		}

		/// <summary>Corps mall state (next refresh time).</summary>
		public toc_corps_enter_mall 좂졢
		{
			get { return manager.mallInfo; }
		}

		/// <summary>Asks for the corps team before the corps match screen opens.</summary>
		public void 졶()
		{
			manager.SendQueryTeamInfo();
		}

		/// <summary>Asks for the corps shop again once its refresh time has passed.</summary>
		public void 젣()
		{
			NetClient.Send(new tos_corps_shop_info());
		}
	}
}
