/// <summary>
/// Requests for the corps match and the corps instance (FB); the replies are handled by the corps
/// screens and CorpsTeamManager.
/// </summary>
public class CorpsFBCtrl
{
	public void RequestCorpsMatchInfo()
	{
		NetClient.Send(new tos_corps_match_info());
	}

	/// <summary>
	/// The corps instance is played by the corps team, so its state comes with the team info.
	/// </summary>
	public void RefreshCorpsFBInfo()
	{
		Singleton<졶.CorpsTeamManager>.Instance.SendQueryTeamInfo();
	}
}
