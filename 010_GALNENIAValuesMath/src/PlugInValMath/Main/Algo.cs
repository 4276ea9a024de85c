using System;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>
	/// The static constructor hooks both resolve events before loading the embedded assembly, so
	/// that Assembly.Load(name) is served by OnAssemblyResolve.
	/// </summary>
	internal class EmbeddedAssemblyLoader
	{
		static EmbeddedAssemblyLoader()
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.ResourceResolve += new ResolveEventHandler(EmbeddedAssemblyLoader.OnResourceResolve);
			currentDomain.AssemblyResolve += new ResolveEventHandler(EmbeddedAssemblyLoader.OnAssemblyResolve);
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string name = EmbeddedAssemblyLoader.GetEmbeddedName(executingAssembly);
			EmbeddedAssemblyLoader.s_embeddedAssembly = Assembly.Load(name);
		}

		/// <summary>
		/// Empty on purpose: calling it forces the static constructor to run.
		/// </summary>
		internal static void Initialize()
		{
		}

		/// <summary> 
		/// Load another embedded assembly during the loading of our own assembly. 
		/// </summary> 
		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string text = EmbeddedAssemblyLoader.GetEmbeddedName(executingAssembly);

			// Only names that start with the derived name are served here; any other request
			// returns null and is left to other handlers.
			if (args.Name.StartsWith(text))
			{
				System.IO.Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(text);

				// The resource bytes are decoded before they are loaded as an assembly.
				byte[] rawAssembly = GALNENIA.Values.Math.Resources.ResourceDecoder.Decode(0, manifestResourceStream);
				return Assembly.Load(rawAssembly);
			}
			return null;
		}

		private static string GetEmbeddedName(Assembly assembly)
		{
			string text = assembly.FullName;

			int num = text.IndexOf(',');
			if (num >= 0)
			{
				text = text.Substring(0, num);
			}
			// The simple name repeated three times, e.g. "Foo, Version=..." gives "FooFooFoo".
			return text + text + text;
		}

		private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
		{
			// Once the embedded assembly is loaded, it answers only for resource names it actually
			// contains. The final return is reached only when it is null.
			if (EmbeddedAssemblyLoader.s_embeddedAssembly != null)
			{
				string[] manifestResourceNames = EmbeddedAssemblyLoader.s_embeddedAssembly.GetManifestResourceNames();
				foreach (string resourceName in manifestResourceNames)
				{
					if (resourceName == args.Name)
					{
						return EmbeddedAssemblyLoader.s_embeddedAssembly;
					}
				}
				return null;
			}
			return EmbeddedAssemblyLoader.s_embeddedAssembly;
		}

		private static readonly Assembly s_embeddedAssembly;
	}
}
