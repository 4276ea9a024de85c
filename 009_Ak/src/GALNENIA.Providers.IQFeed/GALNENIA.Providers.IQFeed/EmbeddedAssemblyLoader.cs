namespace A
{
    using CydaRo.SDK;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class EmbeddedAssemblyLoader
    {
        private static readonly Assembly embeddedAssembly;

        static EmbeddedAssemblyLoader()
        {
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(EmbeddedAssemblyLoader.OnResourceResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(EmbeddedAssemblyLoader.OnAssemblyResolve);
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string key = GetResourceName(executingAssembly);
            embeddedAssembly = Assembly.Load(key);
        }

        internal static void Initialize()
        {
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string resourceName = GetResourceName(executingAssembly);
            if (args.Name.StartsWith(resourceName))
            {
                Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(resourceName);
                byte[] buffer = CBB.A(0, manifestResourceStream);
                return Assembly.Load(buffer);
            }
            return null;
        }

        private static string GetResourceName(Assembly assembly)
        {
            string fullName = assembly.FullName;
            int index = fullName.IndexOf(',');
            if (index >= 0)
            {
                fullName = fullName.Substring(0, index);
            }
            return (fullName + fullName) + fullName;
        }

        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            if (embeddedAssembly != null)
            {
                foreach (string resourceName in embeddedAssembly.GetManifestResourceNames())
                {
                    if (resourceName == args.Name)
                    {
                        return embeddedAssembly;
                    }
                }
                return null;
            }
            return embeddedAssembly;
        }
    }
}
