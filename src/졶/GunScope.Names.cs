namespace 졶
{
	/// <summary>
	/// The gun scope's members under the names the rifle units and the force skill call them by:
	/// each forwards to the member it stands for.
	/// </summary>
	public partial class GunScope
	{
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
