/*
 * An IMGUI inspector that shows one target at a time through a TargetData snapshot of its fields,
 * properties and methods. A history list lets the user step into nested values and come back out.
 * Draw checks the target, then draws the toggles and the sections they enable. Simple fields are
 * edited as text and written back through MiscUtil.SetFieldFromString; a parse failure is stored
 * per field and can be opened as an object. Setting a property or calling a method with parameters
 * pushes a PropertySetterData or MethodInvokerData as the new target, so their fields are edited
 * with the same UI.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Reflection;

public class ObjectInspector
{
	/// <summary>
	/// Field, Prop and Method choose the sections to draw; Unity and Sys let members declared in
	/// UnityEngine or System types be shown.
	/// </summary>
	private bool mFieldFlag;
	private bool mPropFlag;
	private bool mMethodFlag;
	private TargetData mTargetData;
	private List<TargetData> mTargetHistory;
	private bool mUnityFlag;
	private bool mSysFlag;

	private bool mSortFlag = true;

	/// <summary>
	/// Only the Fields section is shown at first.
	/// </summary>
	public ObjectInspector( object target = null )
	{
		mTargetHistory = new List<TargetData>();

		mFieldFlag = true;
		mPropFlag 	= false;
		mMethodFlag 	= false;
		mUnityFlag 	= false;
		mSysFlag 	= false;
		SetTarget( target );
	}

	//设置调试的目标
	public void SetTarget( object target )
	{
		// A null target leaves mTargetData unset, and Draw then shows an error label.
		if ( target == null )
		{
			return;
		}
		GotoTarget( target );
	}

	public TargetData GetTargetData()
	{
		return mTargetData;
	}

	public void Draw()
	{
		if ( mTargetData == null )
		{
			GUILayout.Label( "Error: TargetData == null" );
		}
		else if( mTargetData.target == null )
		{
			GUILayout.Label( "Error: TargetData.target == null" );
		}
		else if( mTargetData.target.Equals( null ) )
		{
			// A destroyed UnityEngine.Object compares equal to null through Unity's overridden
			// Equals, even though the reference is not null.
			GUILayout.Label( "Error: object had been destroied or invaild" );
		}
		else if( mTargetData.target is System.Collections.IEnumerable )
		{
			OnGUI_List();
		}
		else
		{
			OnGUI_ToggleFunction();

			// Fields
			if( mFieldFlag )
			{
				GUILayout.Space(2);
				GUILayout.Box( "Fields" , GUILayout.ExpandWidth(true));
				// A MethodInvokerData target gets a per-argument editor in place of its raw
				// fields.
				if( mTargetData.target is MethodInvokerData )
				{
					OnGUI_MethodInvokerData();
				}
				else
				{
					OnGUI_FieldInfos();	
				}
			}

			// Properties
			if ( mPropFlag )
			{
				GUILayout.Space( 10 );
				GUILayout.Box( "Properties" , GUILayout.ExpandWidth(true));
				OnGUI_PropertyInfos();
			}

			// Methods
			if ( mMethodFlag )
			{
				GUILayout.Space( 10 );
				GUILayout.Box( "Methods" , GUILayout.ExpandWidth(true));
				OnGUI_MethodInfos();
			}
		}

		// Return
		if ( mTargetHistory.Count > 1 )
		{
			if ( GUILayout.Button( "Return" ) )
				GotoTarget();
		}


	}

	//进入调试
	private void GotoTarget( object a )
	{
		// The history grows by one entry on each navigation; the same object can appear more than
		// once as separate TargetData entries.
		GotoTarget( new TargetData( a ) );
		mTargetHistory.Add( mTargetData );
	}

	//退回上一个调试目标
	private void GotoTarget()
	{
		// TargetData keeps reference equality, so Remove drops the current entry: with history A,
		// B, C and C current, C is removed and B is shown.
		mTargetHistory.Remove( mTargetData );
		GotoTarget( mTargetHistory[ mTargetHistory.Count - 1 ] );
	}

	private void GotoTarget( TargetData a )
	{
		mTargetData = a;
	}

	private void OnGUI_ToggleFunction()
	{
		GUILayout.BeginHorizontal();
		mFieldFlag = GUILayout.Toggle( mFieldFlag , " Field" , GUILayout.ExpandWidth( false ) );
		mPropFlag = GUILayout.Toggle( mPropFlag , " Prop" , GUILayout.ExpandWidth( false ) );
		mMethodFlag= GUILayout.Toggle( mMethodFlag , " Method" , GUILayout.ExpandWidth( false ) );
		GUILayout.Label( " | " , GUILayout.ExpandWidth( false ) );
		mUnityFlag = GUILayout.Toggle( mUnityFlag , " Unity" , GUILayout.ExpandWidth( false ) );
		mSysFlag = GUILayout.Toggle( mSysFlag , " Sys" , GUILayout.ExpandWidth( false ) );
		mSortFlag = GUILayout.Toggle( mSortFlag , " A-Z" , GUILayout.ExpandWidth( false ) );
		GUILayout.EndHorizontal();
	}

	//GUI
	private void OnGUI_FieldInfos()
	{
		int fieldCount = mTargetData.fieldInfos.Length;
		for ( int i = 0 ; i < fieldCount ; ++i )
		{
			FieldInfo aFieldInfo = mTargetData.fieldInfos[ i ];
			if ( aFieldInfo.IsSpecialName )
			{
				continue;
			}

			// Skips generated fields whose names contain "BackingField", such as the ones behind
			// auto-properties.
			if ( aFieldInfo.Name.IndexOf( "BackingField" ) != -1 )
			{
				continue;
			}

			// FieldType
			Type declType = aFieldInfo.DeclaringType;
			// The declaring type's string includes its namespace, so a type like
			// UnityEngine.MonoBehaviour matches "UnityEngine".
			if ( !mUnityFlag && declType.ToString().IndexOf( "UnityEngine" ) != -1 )
			{
				continue;
			}
			object[] attrs = aFieldInfo.GetCustomAttributes( true );
			if ( MiscUtil.HasType( attrs , typeof( ExcludeFromObjectInspector ) ) )
			{
				continue;
			}


			Type fieldType = aFieldInfo.FieldType;

			// FieldValue
			object val = aFieldInfo.GetValue( mTargetData.target );

			GUILayout.BeginHorizontal();
			// FieldInfo Desc
			var shortName = MiscUtil.ToShortString( fieldType.Name )+" ";
			string staticFlag = aFieldInfo.IsStatic?"static " :"";
			// Gives labels like "static Int32 count"; the type part first passes through
			// MiscUtil.ToShortString.
			string desc = staticFlag+shortName+aFieldInfo.Name;
			GUILayout.Label( desc , GUILayout.ExpandWidth( false ) );

			// FieldInfo setter

			if ( FieldInfoEx.ExCanSet( aFieldInfo ) )
			{
				// base type
				if ( MiscUtil.CanConvertFromString( fieldType ) )
				{
					if ( val != null )
					{
						// fieldInputs and inputErrors share indexes with fieldInfos, so slot i
						// belongs to this field; an empty slot is filled from the current value.
						if ( mTargetData.fieldInputs[ i ] == null )
						{
							mTargetData.fieldInputs[ i ] = val.ToString();
						}

						// getter
						string str = mTargetData.fieldInputs[ i ];

						// set
						string newStr = GUILayout.TextArea( str , GUILayout.ExpandWidth( true ) );
						// The edited text is stored every frame, so partial input that does not
						// parse yet is kept.
						mTargetData.fieldInputs[ i ] = newStr;

						// delete Btn
						if ( val is String )
						{
							if ( GUILayout.Button( "Delete", GUILayout.ExpandWidth( false ) ) )
							{
								aFieldInfo.SetValue( mTargetData.target , null );
								mTargetData.fieldInputs[ i ] = null;
								// The break stops drawing the remaining fields for this frame
								// after the value changes.
								break ;
							}
						}

						// is input changed
						if ( newStr != str )
						{
							// The field is written only when the text changes; a failed parse
							// leaves its exception in inputErrors for the "EX" button.
							mTargetData.inputErrors[ i ] = null;
							// set from new string
							try
							{
								// Parses into the runtime type of the current value, not the
								// declared field type.
								MiscUtil.SetFieldFromString( mTargetData.target , aFieldInfo , val.GetType() , newStr );

							}
							catch ( Exception ex)
							{
								mTargetData.inputErrors[ i ] = ex;
							}
						}

						object err = mTargetData.inputErrors[i];
						if (err != null ) {
							if (GUILayout.Button ("EX", GUILayout.ExpandWidth (false))) {
								// Opens the stored exception as the new target, so its message and
								// stack can be inspected.
								GotoTarget (err);
								break;
							}
						}
					}
					else
					{
						GUILayout.Label( ": null" , GUILayout.ExpandWidth( false ) );

						if ( GUILayout.Button( "Create" , GUILayout.ExpandWidth( false ) ) )
						{
							//default(T)
							object obj = MiscUtil.GetDefaultValue( fieldType);
							// Create writes the type's default value into a null field and
							// refreshes its text slot.
							aFieldInfo.SetValue( mTargetData.target , obj );
							mTargetData.fieldInputs[ i ] = obj.ToString();
							break ;
						}
					}
				}
				else
				{
					if( val == null )
					{
						GUILayout.Label( ": null" , GUILayout.ExpandWidth( false ) );

						if ( GUILayout.Button( "Create" , GUILayout.ExpandWidth( false ) ) )
						{
							//default(T)
							object obj = MiscUtil.GetDefaultValue( fieldType );
							aFieldInfo.SetValue( mTargetData.target , obj );
							break ;
						}
					}
					else
					{
						if( GUILayout.Button( "Details", GUILayout.ExpandWidth( false ) ) )
						{
							// Opens the field's value as a new target in the history.
							GotoTarget ( val );
							break;
						}
						if( GUILayout.Button( "Delete" , GUILayout.ExpandWidth( false ) )
							&& aFieldInfo.ExCanSet() )
						{
							aFieldInfo.SetValue( mTargetData.target , null);
							break ;
						}
					}
				}

			}// IS constant
			else
			{
				// Fields that FieldInfoEx.ExCanSet rejects are shown read-only; an empty string is
				// shown as a pair of quotes so that it is visible.
				if( val == null )
				{
					GUILayout.Label( ": null");
				}
				else if( val.ToString() == "" )
				{
					GUILayout.Label( ": \"\"");
				}
				else
				{
					GUILayout.Label( ": "+val.ToString() );
				}
			}

			GUILayout.EndHorizontal();
		}// ~ for
	}

	private void OnGUI_MethodInvokerData()
	{
		// Draws one row per parameter by reading the matching mArgN field by name, then a row for
		// mReturn.
		var mid = mTargetData.target as MethodInvokerData;

		var midType = mid.GetType();
		var methodInfo = mid.mMethodInfo ;
		var parameterInfos = methodInfo.GetParameters();


		int k = parameterInfos.Length ;
		for ( int i = 0 ; i< k ; ++i )
		{
			ParameterInfo pi = parameterInfos[i];
			Type pType = pi.ParameterType;

			// get val
			string pName = "mArg"+i;
			FieldInfo fi = midType.GetField( pName , BindingFlagsCombine.All);
			object obj = fi.GetValue( mTargetData.target );

			GUILayout.BeginHorizontal();

			GUILayout.Label( "Arg"+i , GUILayout.ExpandWidth( false ) );
			string pTypeShort = MiscUtil.ToShortString( pType.ToString() );
			GUILayout.Label( pTypeShort , GUILayout.ExpandWidth( false )  );
			if ( MiscUtil.CanConvertFromString( pType ) )
			{
				// find origin field
				int finfoIdx = Array.IndexOf( mTargetData.fieldInfos , fi );

				if( obj != null )
				{
					// This text was filled from the slot's default value by RefreshInputsDatas
					// when the TargetData was built.
					string str = mTargetData.fieldInputs[ finfoIdx ];

					// set
					string newStr = GUILayout.TextArea( str , GUILayout.ExpandWidth( true ) );
					mTargetData.fieldInputs[ finfoIdx ] = newStr;

					// is input changed
					if ( newStr != str )
					{
						mTargetData.inputErrors[ finfoIdx ] = null;
						// set from new string
						try
						{
							MiscUtil.SetFieldFromString( mTargetData.target , fi , obj.GetType() , newStr );

						}
						catch ( Exception ex)
						{
							mTargetData.inputErrors[ finfoIdx ] = ex;
						}

					}

					object err = mTargetData.inputErrors[finfoIdx];
					if (err != null ) {
						if (GUILayout.Button ("EX", GUILayout.ExpandWidth (false))) {
							GotoTarget (err);
							// Drawing stops for this frame once the target has changed.
							return;
						}
					}
				}
				else
				{
					GUILayout.Label( ": null" , GUILayout.ExpandWidth( false ) );

					if ( GUILayout.Button( "Create" , GUILayout.ExpandWidth( false ) ) )
					{
						//default(T)
						object ov = MiscUtil.GetDefaultValue( pType);
						fi.SetValue( mTargetData.target , ov );
						mTargetData.fieldInputs[ finfoIdx ] = ov.ToString();
						return ;
					}
				}
			}
			else
			{
				if ( obj == null )
				{
					GUILayout.Label( ": null" , GUILayout.ExpandWidth( false ) );

					if ( GUILayout.Button( "Create" , GUILayout.ExpandWidth( false ) ) )
					{
						//default(T)
						object ov = MiscUtil.GetDefaultValue( pType );
						fi.SetValue( mTargetData.target , ov );
						return ;
					}
				}
				else
				{
					if ( GUILayout.Button( pTypeShort , GUILayout.ExpandWidth( false )  ) )
					{
						// A non-simple argument opens as its own target, so its fields can be
						// edited in place.
						GotoTarget( obj );
						return ;
					}

					if( GUILayout.Button( "Delete" , GUILayout.ExpandWidth( false ) ) )
					{
						fi.SetValue( mTargetData.target , null);
						return ;
					}
				}
			}

			GUILayout.EndHorizontal();
		}// ~ for



		// return
		GUILayout.BeginHorizontal();
		// Before the call, mReturn holds the return type's name, so a void method shows "Return:
		// void"; after the call it holds the result.
		var returnFi = midType.GetField( "mReturn" , BindingFlagsCombine.All  );

		object returnObj = returnFi.GetValue( mTargetData.target );

		if ( returnObj == null )
		{
			GUILayout.Label( "Return: null" , GUILayout.ExpandWidth( false ) );
		}
		else if ( returnObj.ToString() == "System.Void" )
		{
			GUILayout.Label( "Return: void" , GUILayout.ExpandWidth( false ) );
		}
		else if( MiscUtil.CanConvertFromString( returnObj ) )
		{
			GUILayout.Label( "Return: " + returnObj.ToString() , GUILayout.ExpandWidth( false ) );
		}
		else
		{
			GUILayout.Label( "Return: " , GUILayout.ExpandWidth( false ) );

			// A complex result is shown as a button that opens it as the new target.
			if ( GUILayout.Button( "" + returnObj.ToString() ) )
			{
				GotoTarget( returnObj );
				return ;
			}
		}

		GUILayout.EndHorizontal();
	}

	private void OnGUI_PropertyInfos()
	{
		int propCount = mTargetData.propertyInfos.Length;
		for ( int i = 0 ; i < propCount ; ++i )
		{
			PropertyInfo aPropInfo = mTargetData.propertyInfos[ i ];

			// PropType
			Type declType = aPropInfo.DeclaringType;
			if ( !mUnityFlag && declType.ToString().IndexOf( "UnityEngine" ) != -1 )
			{
				continue;
			}

			// Writable properties declared in any type whose name contains "System" are hidden
			// unless Sys is on; read-only ones stay visible.
			if( aPropInfo.CanWrite
				&& !mSysFlag && declType.ToString().IndexOf( "System" ) != -1 )
			{
				continue;
			}

			object[] attrs = aPropInfo.GetCustomAttributes( true );
			if ( MiscUtil.HasType( attrs , typeof( ExcludeFromObjectInspector ) ) )
			{
				continue;
			}

			GUILayout.BeginHorizontal();

			string shortName = MiscUtil.ToShortString( aPropInfo.PropertyType.Name );

			// PropInfo Desc
			string desc = shortName+" "+aPropInfo.Name ;
			GUILayout.Label( desc , GUILayout.ExpandWidth( false ) );
			// PropInfo val
			if( aPropInfo.CanRead )
			{
				// The getter runs on every frame in which the row is drawn.
				GUILayout.Label( ": "+aPropInfo.GetValue( mTargetData.target ,null) , GUILayout.ExpandWidth( false ) );
			}

			if( aPropInfo.CanWrite )
			{
				// PropInfo setter
				if ( GUILayout.Button( "Set", GUILayout.ExpandWidth( false ) ) )
				{
					// Opens a PropertySetterData for this property, so the new value is entered in
					// the field UI and applied with its Set method.
					GotoTarget( mTargetData.target , aPropInfo );
					break ;
				}
			}


			GUILayout.EndHorizontal();
		}
	}

	private void OnGUI_MethodInfos()
	{
		int methodCount = mTargetData.methodInfos.Length;
		for ( int i = 0 ; i < methodCount ; ++i )
		{
			MethodInfo aMethodInfo = mTargetData.methodInfos[ i ];


			Type declType = aMethodInfo.DeclaringType;
			if ( !mUnityFlag && declType.ToString().IndexOf( "UnityEngine" ) != -1 )
			{
				continue;
			}

			if ( aMethodInfo.IsSpecialName )
			{
				continue;
			}

			if( !mSysFlag && declType.ToString().IndexOf( "System" ) != -1 )
			{
				continue;
			}

			object[] attrs = aMethodInfo.GetCustomAttributes( true );
			if ( MiscUtil.HasType( attrs , typeof( ExcludeFromObjectInspector ) ) )
			{
				continue;
			}

			GUILayout.BeginHorizontal();

			// MethodInfo Desc
			string staticFlag = aMethodInfo.IsStatic? "static ":"" ;

			string returnType = MiscUtil.ToShortString( aMethodInfo.ReturnType.ToString() );

			string argsStr = "";
			foreach ( var parameterInfo in aMethodInfo.GetParameters() )
			{
				string typeStr = MiscUtil.ToShortString( parameterInfo.ParameterType.Name);
				string arg = parameterInfo.Name;
				if ( argsStr.Length > 0 )
				{
					argsStr += ", ";
				}

				string defaultArg = "";

				// DBNull means no declared default; otherwise a suffix like " = 5" or " = null" is
				// added.
				if ( !(parameterInfo.DefaultValue is DBNull) )
				{
					defaultArg = " = "+(parameterInfo.DefaultValue==null? "null":parameterInfo.DefaultValue.ToString());
				}

				argsStr += typeStr+" "+ arg+defaultArg;
			}

			// Builds a line in the shape: optional "static ", return type, name, then the
			// parameter list in parentheses.
			string desc = staticFlag+returnType
					+ " "+aMethodInfo.Name
					+"("+argsStr+")";


			GUILayout.Label( desc , GUILayout.ExpandWidth( false ) );

			if ( GUILayout.Button( "Invoke" , GUILayout.ExpandWidth( false ) ) )
			{
				// Methods without parameters run at once; void calls leave the return slot at its
				// void marker.
				if ( aMethodInfo.GetParameters().Length == 0 )
				{
					if ( aMethodInfo.ReturnType.ToString() == "System.Void" )
					{
						aMethodInfo.Invoke( mTargetData.target , null );
					}
					else
					{
						mTargetData.methodReturns[ i ] = aMethodInfo.Invoke( mTargetData.target , null );
					}
					return ;
				}
				else
				{
					// Methods with parameters open a MethodInvokerData, so arguments are entered
					// before it is invoked.
					GotoTarget( mTargetData.target , aMethodInfo );
					break ;
				}
			}
			object ret = mTargetData.methodReturns[i];
			// The return area stays hidden while the slot holds the string "System.Void", the
			// value of a method not yet called or returning void.
			if( ret as string != "System.Void" )
			{
				GUILayout.Label( "return: " , GUILayout.ExpandWidth( false ) );

				if( MiscUtil.CanConvertFromString( ret ) )
				{
					GUILayout.Label( ret.ToString()
						, GUILayout.ExpandWidth( false ) );
				}
				else if(ret == null)
				{
					GUILayout.Label( "null"
						, GUILayout.ExpandWidth( false ) );
				}
				else if( GUILayout.Button( "" + ret.ToString() , GUILayout.ExpandWidth( false ) ) )
				{
					// A result that cannot be shown as a string opens as the new target when
					// clicked.
					GotoTarget( ret );
					break ;
				}
			}


			GUILayout.EndHorizontal();
		}
	}

	// unsupport
	private void OnGUI_List()
	{
		GUILayout.Label( "The function to view list is not available" );
	}

	private void GotoTarget( object obj , PropertyInfo pi )
	{
		PropertySetterData pd = new PropertySetterData();
		// OnEditFinish runs after Set, so the current target's inputs reload with the new value.
		pd.SetData( obj , pi , OnEditFinish );

		GotoTarget( (object)pd );
	}

	private void GotoTarget( object obj , MethodInfo mi )
	{
		MethodInvokerData mid = new MethodInvokerData();
		mid.SetData( obj , mi , OnEditFinish );

		GotoTarget( (object)mid );
	}

	/// <summary>
	/// Reloads the text inputs of whichever target is current when the callback fires, clearing
	/// stored parse errors.
	/// </summary>
	private void OnEditFinish()
	{
		mTargetData.RefreshInputsDatas();
	}
}
