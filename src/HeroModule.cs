using System.Collections.Generic;

/// <summary>
/// The heroes of the running battle, as the GM panel reaches them; a view of WorldManager.
/// </summary>
public class HeroModule
{
	private static HeroModule s_instance;

	/// <summary>Null while there is no battle.</summary>
	public static HeroModule singleton
	{
		get
		{
			if (졶.WorldManager.singleton == null)
			{
				return null;
			}
			return s_instance ?? (s_instance = new HeroModule());
		}
	}

	public Dictionary<int, HeroBase> GetDictHero()
	{
		return 졶.WorldManager.singleton.GetHeroDict();
	}
}
