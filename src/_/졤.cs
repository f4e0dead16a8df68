namespace 졶
{
	/// <summary>
	/// The gun scope under the names the rifle unit (WeaponUnitAnaRifle) calls it by: each member
	/// forwards to GunScope's.
	/// </summary>
	public class 졤 : GunScope
	{
		public 졤(SWeaponBase w, GunScopeParams param) : base(w, param)
		{
		}

		public void 졶(System.Action enterCallBack, System.Action exitCallBack)
		{
			SetCallBack(enterCallBack, exitCallBack);
		}

		public bool 젎()
		{
			return isZooming;
		}

		public bool 졭()
		{
			return IsIdle;
		}

		public void 정()
		{
			Enter();
		}

		public void 젭()
		{
			Onhit();
		}

		public void 젣()
		{
			Exit();
		}

		public void 졃()
		{
			Break();
		}
	}
}
