/*
 * Snapshot of a target's members for ObjectInspector. The constructor reflects every instance and
 * static, public and non-public field, property and method of the target's runtime type. It then
 * builds text inputs and error slots, index-aligned with fieldInfos, and return slots aligned with
 * methodInfos. The window title comes from an mWinTitle field when there is one, otherwise from
 * the type name.
 */
using UnityEngine;
using System;
using System.Reflection;



public class TargetData
{
	public object target;

	public FieldInfo[] fieldInfos;
	public PropertyInfo[] propertyInfos;
	public MethodInfo[] methodInfos;

	public string[] fieldInputs;
	public object[] inputErrors;

	public object[] methodReturns;


	public string winTitle;



	
	public TargetData(object target_)
	{
		target = target_;

		// The target must not be null, because GetType is called on it; ObjectInspector.SetTarget
		// filters out nulls first.
		Type t = target.GetType();
		fieldInfos = t.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		propertyInfos = t.GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		methodInfos = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);



		RefreshInputsDatas();

		ResetMethodReturns();


		
		string fieldName = BaseObjectConsoleData.WIN_TITLE_FIELD_NAME;
		FieldInfo winTitleFieldInfo = target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if(winTitleFieldInfo==null)
		{
			winTitle = target.GetType().ToString();
		}
		else
		{
			winTitle = winTitleFieldInfo.GetValue(target).ToString();
		}
	}

	public void RefreshInputsDatas()
	{
		int fieldCount = fieldInfos.Length;
		// The arrays are reallocated, so unsaved text and stored errors are dropped on every
		// refresh.
		fieldInputs = new string[fieldCount];
		for(int i=0; i<fieldCount; i++)
		{
			object val = fieldInfos[i].GetValue(target);

			// A null value leaves a null input, which the field view shows as ": null" with a
			// Create button.
			fieldInputs[i] = val==null ? null : val.ToString();
		}

		inputErrors = new object[fieldCount];
	}

	public void ResetMethodReturns()
	{
		int methodCount = methodInfos.Length;
		methodReturns = new object[methodCount];

		
		for(int i=0; i<methodCount; i++)
		{
			
			// Each slot starts at ObjectConsoleConfig.VOID, so no return value is shown until a
			// method is invoked.
			methodReturns[i] = ObjectConsoleConfig.VOID;
		}
	}
}
