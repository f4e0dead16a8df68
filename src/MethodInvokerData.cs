/*
 * Holds a target object, a method and ten argument slots as plain fields, so that the inspector's
 * field editor can be used to enter arguments before the call is made. SetData records the target,
 * the method and the callback, builds the window title, fills each mArgN slot with its parameter's
 * default, and puts the return type's name in mReturn. InvokeMethod packs the slots into an array
 * trimmed to the method's parameter count, calls the method, stores any non-void result and fires
 * the callback. ObjectInspector skips members tagged with ExcludeFromObjectInspector when it lists
 * fields, properties and methods.
 */
using UnityEngine;
using System;
using System.Reflection;



public class ExcludeFromObjectInspector : Attribute
{
	
}



public class BaseObjectConsoleData
{
	/// <summary>
	/// TargetData looks this field up by name to read the window title, so this constant must match
	/// the field name below.
	/// </summary>
	public const string WIN_TITLE_FIELD_NAME = "mWinTitle";


	[ExcludeFromObjectInspector]
	protected string mWinTitle;
}




public class MethodInvokerData : BaseObjectConsoleData
{
	/// <summary>
	/// Equals the number of mArgN fields; GetArgsArray copies exactly these ten.
	/// </summary>
	public const int MAX_ARG = 10;
	/// <summary>
	/// GetArgFieldName appends the index to this prefix, so index 3 becomes "mArg3", which must
	/// match a declared field.
	/// </summary>
	public const string ARG_FIELD_NAME_FREFIX = "mArg";
	public const string RETURN_FIELD_NAME = "mReturn"; 






	public delegate void FinishCallback();


	[ExcludeFromObjectInspector]
	object target;


	[ExcludeFromObjectInspector]
	public MethodInfo mMethodInfo;


	[ExcludeFromObjectInspector]
	FinishCallback callback;




	object mArg0;
	object mArg1;
	object mArg2;
	object mArg3;
	object mArg4;
	object mArg5;
	object mArg6;
	object mArg7;
	object mArg8;
	object mArg9;

	protected object mReturn;



	[ExcludeFromObjectInspector]
	public void SetData(object target, MethodInfo methodInfo, FinishCallback finishCallcall=null)
	{
		this.target = target;
		mMethodInfo = methodInfo;
		callback = finishCallcall;

		// A target of type Player and a method Jump give a title such as "Player: Jump".
		mWinTitle = target.GetType()+": "+methodInfo.Name;

		InitArgDefaultValues();


		// Until InvokeMethod runs, this holds the return type's name as a string, so a void method
		// shows "System.Void".
		mReturn = mMethodInfo.ReturnType.ToString();
	}


	[ExcludeFromObjectInspector]
	public string GetArgFieldName(int index)
	{
		return ARG_FIELD_NAME_FREFIX+index;
	}


	[ExcludeFromObjectInspector]
	public object GetArgDefaultValue(ParameterInfo paramInfo)
	{
		// DBNull marks a parameter with no declared default, so the value comes from MiscUtil's
		// default for the parameter type.
		if(paramInfo.DefaultValue is System.DBNull)
		{
			// 因為不能用 directly define default value in definition

			Type t = paramInfo.ParameterType;
			return MiscUtil.GetDefaultValue(t);
		}

		return paramInfo.DefaultValue;
	}


	public void InvokeMethod()
	{
		object returnVal = mMethodInfo.Invoke(target, GetArgsArray());

		// For void methods the type-name string set in SetData stays in mReturn.
		if(mMethodInfo.ReturnType.ToString() !="System.Void")
			mReturn = returnVal;
		
		if(callback!=null)
			callback();
	}



	[ExcludeFromObjectInspector]
	void InitArgDefaultValues()
	{
		ParameterInfo[] paramInfos = mMethodInfo.GetParameters();

		// Fields are looked up on this class, where the mArgN slots are declared.
		Type t = typeof(MethodInvokerData);
		for(int i=0, imax=paramInfos.Length; i<imax; i++)
		{
			string fieldName = GetArgFieldName(i);

			// An index with no matching mArgN field returns null and gets no default value.
			FieldInfo fieldInfo = t.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			
			if(fieldInfo!=null)
			{
				object defaultVal = GetArgDefaultValue(paramInfos[i]);
				fieldInfo.SetValue(this, defaultVal);
			}
		}
	}

	[ExcludeFromObjectInspector]
	object[] GetArgsArray()
	{
		object[] objArr = new object[MAX_ARG];

		objArr[0] = mArg0;
		objArr[1] = mArg1;
		objArr[2] = mArg2;
		objArr[3] = mArg3;
		objArr[4] = mArg4;
		objArr[5] = mArg5;
		objArr[6] = mArg6;
		objArr[7] = mArg7;
		objArr[8] = mArg8;
		objArr[9] = mArg9;


		ParameterInfo[] paramInfos = mMethodInfo.GetParameters();
		// For a method with two parameters, the array shrinks to mArg0 and mArg1, because Invoke
		// needs one argument per parameter.
		Array.Resize<object>(ref objArr, paramInfos.Length);



		return objArr;

	}
}
