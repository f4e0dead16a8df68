/// <summary>
/// A weapon model unit that listens for any weapon model finishing its load. When that model
/// belongs to its own weapon, or to its hero's weapon, it keeps the loaded third-person model and
/// remounts onto it once per instance.
/// </summary>
public class WeaponModelUnitWindowMaker : WeaponModelUnit
{
	private UnityEngine.GameObject cur3pModel;
	private bool attacheVInited;

	/// <summary>
	/// 已添加监听生 weapon_model_unit_loaded
	/// </summary>
	/// <param name="add"></param>
	protected override void AddEvent(bool add)
	{
		base.AddEvent(add);
		GameDispatcher.AddOrRemoveEventListener<WeaponModelUnit>("weapon_model_unit_loaded", Update3pmAttachInfo, add);
	}


	void Update3pmAttachInfo(WeaponModelUnit wu)
	{
		// Matches by weapon reference. When _weapon is null, it matches instead by the hero id of
		// GetWeapon().
		if(object.ReferenceEquals(wu.GetWeapon(), _weapon) || (_weapon == null && wu.GetWeapon().hero.id == GetWeapon().hero.id))
		{
			cur3pModel = wu.GetLoadedGO();
			Update3pmAttachInfo();
		}
	}

	protected override void Update3pmAttachInfo()
	{
		if(!global::졶.젻.ZoomController.IsWindowMaker())return;
		if(_weapon == null || _heroModelUnit == null)
		{
			return;
		}
		if (cur3pModel == null)
		{
			return;
		}
		if(attacheVInited)
		{
			return;
		}

		// The flag is set before remounting, so later load events never mount a second time.
		attacheVInited = true;

		DoBeforeChangeMountPoint(true);
		ChangeMountPoint(cur3pModel);
	}
}
