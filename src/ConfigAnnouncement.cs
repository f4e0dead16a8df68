/*
 * Defines announcement rows keyed by Id, each holding a name and content text.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigAnnouncementLine
{
	public int Id;

	public string Name;

	public string Content;
}

public class ConfigAnnouncement : ConfigBase<ConfigAnnouncementLine>
{
	private ConfigAnnouncement() : base("Id")
	{
	}
}
