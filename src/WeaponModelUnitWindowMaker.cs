public class WeaponModelUnitWindowMaker : WeaponModelUnit
{
	/// <summary>
	/// 已添加监听生 weapon_model_unit_loaded
	/// </summary>
	/// <param name="add"></param>
	protected override void AddRemoveEvent(bool add)
	{
		base.AddRemoveEvent(add);
		GameDispatcher.AddOrRemoveEventListener<WeaponModelUnit>("weapon_model_unit_loaded", Update3pmAttachInfo, add);
	}


	void Update3pmAttachInfo(WeaponModelUnit wu)
	{
		// Matches a loaded unit that has the same source, or, when this unit has no source, a unit
		// owned by the same hero.
		if(object.ReferenceEquals(wu.GetSource(), source) || (source == null && wu.owner().hero.id == owner().hero.id))
		{
			cur3pModel = wu.model3p();
			Update3pmAttachInfo();
		}
	}

	protected override void Update3pmAttachInfo()
	{
		if(!global::졶.젻.ZoomController.IsWindowMaker())return;
		if(source == null || hero3pm == null)
		{
			return;
		}
		if (cur3pModel == null)
		{
			return;
		}
		// The mount point is changed only once; later loads are ignored after the first attach.
		if(attacheVInited)
		{
			return;
		}

		attacheVInited = true;

		// DoBeforeChangeMountPoint must run before the mount point is moved to the 3p model.
		DoBeforeChangeMountPoint(true);
		ChangeMountPoint(cur3pModel);
	}
}
