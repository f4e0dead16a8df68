/*
 * Picks the camp-specific name of an effect by appending "_enemy" for the opposing side and
 * keeping it unchanged for one's own; null or empty names come back as they are. The side comes
 * from a bool, a hero's isEnemy flag, or CampUtil by hero id.
 */
using System;

/// <summary>
/// String extension.
/// </summary>
public static class StringEx
{
	const string ENEMY_POSTFIX = "_enemy";

	public static string ExGetCampEffect( this string rawEffect,  HeroBase hero )
	{
		return rawEffect.ExGetCampEffect( !hero.isEnemy ) ;
	}

	public static string ExGetCampEffect( this string rawEffect , bool isMyCamp )
	{
		if ( string.IsNullOrEmpty( rawEffect ) )
		{
			return rawEffect;
		}

		if ( !isMyCamp )
		{
			// For example "hit" becomes "hit_enemy".
			return rawEffect+ENEMY_POSTFIX;
		}

		return rawEffect;
	}

	public static string ExGetCampEffect( this string rawEffect , int heroId )
	{
		if ( string.IsNullOrEmpty( rawEffect ) )
		{
			return rawEffect;
		}

		var isMyCamp = CampUtil.IsMyCamp( heroId );
		
		if ( !isMyCamp )
		{
			return rawEffect+ENEMY_POSTFIX;
		}
		
		return rawEffect;
	}

	public static string ExGetMyCampEffect( this string rawEffect  )
	{
		return rawEffect;
	}

	public static string ExGetOpCampEffect( this string rawEffect  )
	{
		if ( string.IsNullOrEmpty( rawEffect ) )
		{
			return rawEffect;
		}

		return rawEffect+ENEMY_POSTFIX;
	}

}
