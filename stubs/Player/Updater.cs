// Stand-in for the Unity player (the host program): the start of the shipped package, whose first scene holds the
// updater (gz_x6_ctk.UpdateWorker) instead of Driver. Not part of the game; see README.md.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Updater
    {
        /// <summary>Makes the updater's object, as the engine does when the package's first scene loads. Returns
        /// null (and says why) when no proxy setting sends the updater's web requests to this machine.</summary>
        public static GameObject Boot(TextWriter output)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")) &&
                string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTP_PROXY")))
            {
                output.WriteLine("Set http_proxy to the update-server stand-in (README.md): the updater's failure reports would leave this machine.");
                return null;
            }
            Type worker = Type.GetType("gz_x6_ctk.UpdateWorker, Game");
            AppDomain.CurrentDomain.AssemblyLoad += (sender, e) => ShareGlobal(worker.Assembly, e.LoadedAssembly);
            GameObject go = new GameObject("UpdateWorker");
            go.AddComponent(worker);
            return go;
        }

        /// <summary>In the package the updater and the game it loads see one Global; here the game loaded from
        /// Managed/Client.dll.bytes is a second copy of the assembly that holds the updater, so the copy's Global
        /// takes the updater's values (Dic itself, shared) before its Driver is added.</summary>
        static void ShareGlobal(Assembly updater, Assembly loaded)
        {
            Type from = updater.GetType("Global"), to = loaded.GetType("Global");
            if (loaded == updater || to == null || loaded.GetName().Name != updater.GetName().Name)
                return;
            foreach (FieldInfo field in from.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!field.IsInitOnly && !field.IsLiteral)
                    to.GetField(field.Name).SetValue(null, field.GetValue(null));
            }
        }
    }
}
