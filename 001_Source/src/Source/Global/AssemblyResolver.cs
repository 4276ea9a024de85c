using System;
using System.Reflection;
using System.Reflection.Emit;

namespace App.Interop
{
	internal class AssemblyResolver
	{
		private static readonly Assembly embeddedAssembly;

		static AssemblyResolver()
		{
			AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(AssemblyResolver.OnResourceResolve);
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolver.OnAssemblyResolve);
			Assembly executing = Assembly.GetExecutingAssembly();
			string resourceName = AssemblyResolver.GetResourceName(executing);
			AssemblyResolver.embeddedAssembly = Assembly.Load(resourceName);
		}

		internal static void Preload()
		{
		}

		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			Assembly executing = Assembly.GetExecutingAssembly();
			string resourceName = AssemblyResolver.GetResourceName(executing);
			if (args.Name.StartsWith(resourceName))
			{
				System.IO.Stream stream = executing.GetManifestResourceStream(resourceName);
				byte[] data = ResourceReader.Decode(0, stream);
				return Assembly.Load(data);
			}
			return null;
		}

		private static string GetResourceName(Assembly assembly)
		{
			string name = assembly.FullName;
			int index = name.IndexOf(',');
			if (index >= 0)
			{
				name = name.Substring(0, index);
			}
			return name + name + name;
		}

		private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
		{
			if (AssemblyResolver.embeddedAssembly == null)
			{
				return AssemblyResolver.embeddedAssembly;
			}
			string[] resourceNames = AssemblyResolver.embeddedAssembly.GetManifestResourceNames();
			foreach (string resourceName in resourceNames)
			{
				if (resourceName == args.Name)
				{
					return AssemblyResolver.embeddedAssembly;
				}
			}
			return null;
		}
	}
}
