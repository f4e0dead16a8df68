/*
 * Offers the same static create, request and destroy calls as DockingPlugin, taking its callback
 * delegate; here they return a zero handle and false.
 */
using System;
using UnityEngine;

namespace DockingWeb
{
	public class Docking : MonoBehaviour
	{
		public static IntPtr CreateDocking(DockingModule.DockingPlugin.ResponseFunc callback, string szInfo)
		{
			return new System.IntPtr(0);
		}
		public static Boolean Request(IntPtr pContext, int reqID, string szInfo1, string szInfo2, string szInfo3)
		{
			return false;
		}
		public static void DestroyDocking(IntPtr pContext)
		{
		}
	};

} //DockingWeb
