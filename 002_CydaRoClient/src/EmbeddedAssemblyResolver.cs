using System;
using System.Reflection;
using A;

namespace CydaRo.Client
{
	internal class EmbeddedAssemblyResolver
	{
		private static readonly Assembly embeddedAssembly;

		static EmbeddedAssemblyResolver()
		{
			AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(EmbeddedAssemblyResolver.OnResourceResolve);
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(EmbeddedAssemblyResolver.OnAssemblyResolve);
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string text = EmbeddedAssemblyResolver.GetResourceName(executingAssembly);
			EmbeddedAssemblyResolver.embeddedAssembly = Assembly.Load(text);
		}

		internal static void Initialize()
		{
		}

		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string text = EmbeddedAssemblyResolver.GetResourceName(executingAssembly);
			if (args.Name.StartsWith(text))
			{
				byte[] buffer = ResourceDecoder.Decode(0, executingAssembly.GetManifestResourceStream(text));
				return Assembly.Load(buffer);
			}
			return null;
		}

		private static string GetResourceName(Assembly assembly)
		{
			string text = assembly.FullName;
			int num = text.IndexOf(',');
			if (num >= 0)
			{
				text = text.Substring(0, num);
			}
			return text + text + text;
		}

		private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
		{
			if (EmbeddedAssemblyResolver.embeddedAssembly != null)
			{
				string[] manifestResourceNames = EmbeddedAssemblyResolver.embeddedAssembly.GetManifestResourceNames();
				foreach (string text in manifestResourceNames)
				{
					if (text == args.Name)
					{
						return EmbeddedAssemblyResolver.embeddedAssembly;
					}
				}
				return null;
			}
			return EmbeddedAssemblyResolver.embeddedAssembly;
		}
	}
}
