using System;
using UnityEngine;

public partial class SBulletManager
{
	/// <summary>
	/// How a bullet is fired: from where, which way, its missile index and the skill that fired it.
	/// A bullet keeps it so a fire asked before its model loads can run later.
	/// </summary>
	public class BulletFireParam
	{
		public int missleIndex;
		public Vector3 firePos;
		public Vector3 fireDir;
		public int skillId;
		/// <summary>Axis a thrown bullet's direction is raised around by the motion's ThrowAngle.</summary>
		public Vector3 rotateAxis;
		public Vector3 speedDir;
		/// <summary>How long the shot was charged.</summary>
		public float flyTime;
		/// <summary>Whether the aim hit something (clipPos), so the hit effect is placed there.</summary>
		public bool hasClip;
		public Vector3 clipPos;
		/// <summary>Run once when a conveyed bullet lands.</summary>
		public Action updatePos;
	}
}
