using System;
using System.IO;
using System.Reflection;

namespace A
{
    internal class AssemblyLoader
    {
        static readonly Assembly Module;

        static AssemblyLoader()
        {
            AppDomain.CurrentDomain.ResourceResolve += Static_OnResourceResolve;
            AppDomain.CurrentDomain.AssemblyResolve += Static_OnAssemblyResolve;

            Assembly asm = Assembly.GetExecutingAssembly();
            string name = AddNamespace(asm);

            Module = Assembly.Load(name);
        }

        internal static void Load()
        {
        }

        static Assembly Static_OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string name = AddNamespace(asm);
            if (args.Name.StartsWith(name))
            {
                Stream stream = asm.GetManifestResourceStream(name);
                byte[] data = ResourceDecoder.Decode(0, stream);
                return Assembly.Load(data);
            }

            return null;
        }

        private static string AddNamespace(Assembly asm)
        {
            string name = asm.FullName;
            int i = name.IndexOf(',');
            if (i >= 0)
                name = name.Substring(0, i);
            return name + name + name;
        }
        
        static Assembly Static_OnResourceResolve(object sender, ResolveEventArgs args)
        {
            if (Module == null)
                return null;
            foreach (string name in Module.GetManifestResourceNames())
            {
                if (name == args.Name)
                    return Module;
            }
            return null;
        }
    }
}
