/*
 * Static entry point that creates the single ObjectExplorer component if there is none yet, then
 * initialises it.
 */
using UnityEngine;

namespace DebugOnly
{
	public class ObjectExplorerProxy
	{
		public static void Init()
		{
			ObjectExplorer.CreateInstance();

			ObjectExplorer.instance.Init();
		}

		public static void Open()
		{

		}

		public static void AddObject(object obj)
		{

		}

		public static void RemoveObject(object obj)
		{

		}
	}
}
