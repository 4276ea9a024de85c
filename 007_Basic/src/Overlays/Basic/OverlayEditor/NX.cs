using System;
using System.IO;
using System.Reflection;
using CydaRo.SDK;

using System.Security;
using System.Security.Policy;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
namespace A
{
    class NX
    {
        static private readonly Assembly Primary = null;
        static NX()
        {
            // install our safe resource handler
            System.AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(CurrentDomain_ResourceResolve);
            // Install our safe AssemblyResolve Event handler
            System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);


            Assembly currentAssembly2 = Assembly.GetExecutingAssembly();
            String sAssemblyName = GetAssemblyName(currentAssembly2);

            Primary = Assembly.Load(sAssemblyName);
        }

        internal static void DoSetup()
        {

        }
        /// <summary>
        /// Installs our safe AssemblyResolve Event handler. requesting any assemblies whose name starts with our assembly's name.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        static private System.Reflection.Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string sAssemblyName = GetAssemblyName(currentAssembly);

            if (args.Name.StartsWith(sAssemblyName))
            {
                // pass back our own assembly
                Stream manifestResourceStream = currentAssembly.GetManifestResourceStream(sAssemblyName);
                Byte[] array = ResourceDecoder.Decode(0, manifestResourceStream);
                return Assembly.Load(array);
            }

            return null;
        }


        static private String GetAssemblyName(Assembly assembly)
        {
			String name = assembly.FullName;

            int pos = name.IndexOf(',');
            if (pos >= 0)
                name = name.Substring(0, pos);

            return name + name + name;
        }


        /// <summary>
        /// Installs our safe resource handler - requesting resources from our own assembly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        static private System.Reflection.Assembly CurrentDomain_ResourceResolve(object sender, ResolveEventArgs args)
        {
            if (Primary != null)
            {
                foreach (string manifestResourceName in Primary.GetManifestResourceNames())
                {
                    if (manifestResourceName == args.Name)
                        return Primary;
                }
                return null;
            }
            return Primary;
        }


    }

}
