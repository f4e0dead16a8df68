namespace 졶
{
	/// <summary>
	/// The gun scope under the name the rifle unit (WeaponUnitAnaRifle) makes it by.
	/// </summary>
	public class 졤 : GunScope
	{
		public 졤(SWeaponBase w, GunScopeParams param) : base(w, param)
		{
		}
	}
}
