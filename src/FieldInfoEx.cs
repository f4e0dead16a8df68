using System.Reflection;

using UnityEngine;

/// <summary>
/// FieldInfo extension.
/// </summary>
public static class FieldInfoEx
{
	/// <summary>
	/// 是否是常量。
	/// </summary>
	/// <param name="fieldInfo">Field info.</param>
	public static bool ExIsConst( this FieldInfo fieldInfo )
	{
		if ( fieldInfo == null )
		{
			return false;
		}

		// In C#, const gives IsLiteral without IsInitOnly.
		return !fieldInfo.IsInitOnly && fieldInfo.IsLiteral  ;
	}

	/// <summary>
	/// 是否是只读。
	/// </summary>
	/// <param name="fieldInfo">Field info.</param>
	public static bool ExIsReadOnly( this FieldInfo fieldInfo )
	{
		if ( fieldInfo == null )
		{
			return false;
		}

		// In C# a readonly field is IsInitOnly and never IsLiteral.
		return fieldInfo.IsInitOnly && !fieldInfo.IsLiteral  ;
	}

	/// <summary>
	/// 可修改 且 不是const
	/// </summary>
	/// <param name="fieldInfo">Field info.</param>
	public static bool ExCanSet( this FieldInfo fieldInfo )
	{
		return !ExIsConst( fieldInfo ) && !ExIsReadOnly( fieldInfo );
	}
}
