using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client
{
    /// <summary>
    /// Lists the plug-in assemblies of a folder from inside the temporary domain the PluginManager makes,
    /// so that assemblies that are not plug-ins are never loaded into the client's own domain.
    /// </summary>
    internal sealed class PluginController : MarshalByRefObject
    {
        private PluginController()
        {
        }

        public string[] GetTypeFiles(string sFolder)
        {
            List<string> files = new List<string>();
            if (string.IsNullOrEmpty(sFolder) || !Directory.Exists(sFolder))
                return files.ToArray();

            foreach (string file in Directory.GetFiles(sFolder, "*.dll", SearchOption.AllDirectories))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(file);
                    if (Attribute.IsDefined(assembly, typeof(PluginProviderAttribute)))
                        files.Add(file);
                }
                catch
                {
                }
            }
            return files.ToArray();
        }
    }
}
