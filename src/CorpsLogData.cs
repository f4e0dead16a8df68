/*
 * Plain holder for one log record: an icon number and two strings.
 */
using UnityEngine;

public class CorpsLogData
{
	public int icon;
	public string log;
	public string mouth;
}
