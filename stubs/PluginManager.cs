// Stand-in for the shared utility library's plug-in loader, written from this program's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Solvimex.Utility.Plugin
{
    /// <summary>
    /// Makes one instance of each public concrete T with a parameterless constructor found in the
    /// *.dll files of a folder.
    /// </summary>
    public class PluginManager<T> where T : class
    {
        public Dictionary<string, T> Plugins { get; } = new Dictionary<string, T>();

        /// <summary>
        /// A missing folder throws. An assembly that can't be loaded or read is skipped.
        /// </summary>
        public void LoadPlugins(string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    if (type.IsPublic && !type.IsAbstract && typeof(T).IsAssignableFrom(type)
                        && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        Plugins[type.FullName] = (T)Activator.CreateInstance(type);
                    }
                }
            }
        }
    }
}
