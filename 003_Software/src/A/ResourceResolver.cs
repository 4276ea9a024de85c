using System;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;

namespace A
{
    /// <summary>
    /// Resource Resolver class for all assemblies.
    /// </summary>
    internal class ResourceResolver
    {
        static readonly Assembly resourceAssembly;

        static ResourceResolver()
        {
            AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;

            Assembly executing = Assembly.GetExecutingAssembly();
            string embeddedName = GetEmbeddedName(executing);
            resourceAssembly = Assembly.Load(embeddedName);
        }

        /// <summary>
        /// This function will cause the static constructor to run which will, in turn, subscribe to the resolve events.
        /// </summary>
        internal static void Initialize()
        {
            // Nothing to do here.  It's really here just to make sure this static class is loaded.
        }

        /// <summary>
        /// Resolves the embedded assembly
        /// </summary>
        /// <param name="sender">sender, not used</param>
        /// <param name="e">resolve arguments</param>
        /// <returns>the embedded assembly, or null if the name does not match</returns>
        static Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly executing = Assembly.GetExecutingAssembly();
            string embeddedName = GetEmbeddedName(executing);

            if (e.Name.StartsWith(embeddedName))
            {
                Stream stream = executing.GetManifestResourceStream(embeddedName);
                byte[] data = ResourceDecoder.Decode(0, stream);
                return Assembly.Load(data);
            }
            return null;
        }

        private static string GetEmbeddedName(Assembly assembly)
        {
            string name = assembly.FullName;
            int index = name.IndexOf(',');
            if (index >= 0)
            {
                name = (name).Substring(0, index);
            }

            return name + name + name;
        }

        private static Assembly OnResourceResolve(object sender, ResolveEventArgs e)
        {
            if (resourceAssembly != null)
            {
                string[] names = resourceAssembly.GetManifestResourceNames();
                for (int i = 0; i < names.Length; i++)
                {
                    if (names[i] == e.Name)
                    {
                        return resourceAssembly;
                    }
                }

                return null;
            }

            return resourceAssembly;
        }
    }
}
