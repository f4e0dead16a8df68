using System;
using UnityEngine;

/// <summary>
/// Config hit part line.
/// </summary>
/// <remarks>
/// 如果 特定资源 的特定collider 受击判定 不是默认8个部位可选的话， 配在这里
/// </remarks>

[Serializable]
public class ConfigCustomHitPartLine
{

	public string Collider;

	public int Part;

}

/// <summary>
/// Config hit part.
/// </summary>
public class ConfigCustomHitPart : ConfigBase<ConfigCustomHitPartLine>
{

	/// <summary>
	/// Keyed by collider name, and maps that collider to a hit part.
	/// </summary>
	public ConfigCustomHitPart() : base("Collider")
	{

	}
}
