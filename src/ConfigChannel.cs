/*
 * Defines chat or server channel rows keyed by Id, with display options, level bounds, a player
 * cap and a per-row list of platforms on which the channel is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigChannelLine
{
	public int Id;

	public int SortIndex;

	public string SubType;

	public EnumPlatform[] EnablePlatforms;

	public string Name;

	public bool ByCenter;

	public bool IsRoleServerName;

	public bool IsAIFakeServerName;

	public bool Display;

	public string DisplayName;

	public int LevelMin;

	public int LevelMax;

	public int Maxplayer;

	public int DisplayColor;

	public int DisableWorldInvite;

	public int Minimize;

	public bool PlatDivide;

	public bool IsPve;

	public bool isBase;

	/// <summary>
	/// Matches Driver.m_platform against each entry and stops at the first hit. An empty array
	/// gives false. EnablePlatforms must not be null, because .Length is read.
	/// </summary>
	public bool IsPlatformEnable()
	{
		bool result = false;
		for (int i = 0; i < this.EnablePlatforms.Length; i++)
		{
			if (Driver.m_platform == this.EnablePlatforms[i])
			{
				result = true;
				break;
			}
		}
		return result;
	}
}

public class ConfigChannel : ConfigBase<ConfigChannelLine>
{
	private ConfigChannel() : base("Id")
	{

	}
}
