/*
 * Reflection flag sets: All matches members of every kind and access; AllStatics matches static
 * members only.
 */
using System.Reflection;

public class BindingFlagsCombine 
{
	public const BindingFlags All 
		= BindingFlags.Instance 
		| BindingFlags.Static
		| BindingFlags.Public
		| BindingFlags.NonPublic;

	public const BindingFlags AllStatics
		= BindingFlags.Static
		| BindingFlags.Public
		| BindingFlags.NonPublic;
}
