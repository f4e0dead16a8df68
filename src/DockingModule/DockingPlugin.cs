/*
 * Declares the response callback delegate and static create, request and destroy calls around a
 * context handle. As written, creation returns a zero handle, Request returns false and destroy
 * does nothing.
 */
using System;
using UnityEngine; 

namespace DockingModule
{
	public class DockingPlugin
	{
		//响应回调
		public delegate void ResponseFunc(int nRespID, int retCode, int nReqID, int nResponseType, IntPtr szInfo, uint len, string szInfo2);
	 
		private const string strDllName = "Docking";

		/// IntPtr =》void*
		public static IntPtr CreateDocking(ResponseFunc callback, string szInfo)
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

} //DockingModule
