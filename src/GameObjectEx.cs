using UnityEngine;

/// <summary>
/// GameObject extension.
/// </summary>
public static class GameObjectEx
{
	/// <summary>
	/// Sets the layer recursively.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="val">Value.</param>
	public static void ExSetLayerRecursively( this GameObject go, int val )
	{
		// Returns at once on null, so the whole hierarchy is left untouched in that case.
		if ( go == null )
		{
			return ;
		}
		
		go.layer = val;

		int childCount = go.transform.childCount;
		for ( int i = 0 ; i<childCount ; ++i )
		{
			Transform aTrans = go.transform.GetChild( i );
			// Recursion goes one level per child depth, so very deep hierarchies use matching
			// stack depth.
			aTrans.gameObject.ExSetLayerRecursively( val );
		}
	}
}
