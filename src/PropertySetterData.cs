/*
 * Holds a target object, a property and an editable value, so that the inspector's field editor
 * can prepare the value. SetData seeds the value with the property type's default and builds the
 * window title. Set writes the value through reflection, logs it and fires the optional callback.
 */
using UnityEngine;
using System.Reflection;




public class PropertySetterData : BaseObjectConsoleData
{
	public delegate void FinishCallback();

	[ExcludeFromObjectInspector]
	object target;

	[ExcludeFromObjectInspector]
	PropertyInfo mPropertyInfo;


	[ExcludeFromObjectInspector]
	FinishCallback callback;


	/// <summary>
	/// This is the only field here not marked ExcludeFromObjectInspector, so it is the one the
	/// inspector lists for editing.
	/// </summary>
	object propertyVal;

	[ExcludeFromObjectInspector]
	public void SetData(object target, PropertyInfo propertyInfo, FinishCallback finishCallcall=null)
	{
		this.target = target;
		mPropertyInfo = propertyInfo;
		callback = finishCallcall;


		mWinTitle = target.GetType()+": "+propertyInfo.Name;


		propertyVal = MiscUtil.GetDefaultValue(propertyInfo.PropertyType);
	}

	public void Set()
	{
		Logger.Log("SetProperty {0}, {1}, val:{2}", target, mPropertyInfo, propertyVal);
		mPropertyInfo.SetValue(target, propertyVal, null);

		if(callback!=null)
			callback();
	}
}
