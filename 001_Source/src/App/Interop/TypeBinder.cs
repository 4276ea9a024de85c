using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace App.Interop
{
	/// <summary>
	/// Binds a type name of a serialized document to a type, also in assemblies loaded from
	/// outside the probing path (plug-ins) and in later versions of the named assembly.
	/// </summary>
	public class TypeBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = null;
			if (!string.IsNullOrEmpty(assemblyName))
			{
				type = Type.GetType(typeName + ", " + assemblyName, false);
			}
			if (type != null)
			{
				return type;
			}
			string shortName = string.IsNullOrEmpty(assemblyName) ? null : new AssemblyName(assemblyName).Name;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (shortName == null || string.Equals(assembly.GetName().Name, shortName, StringComparison.OrdinalIgnoreCase))
				{
					type = assembly.GetType(typeName, false);
					if (type != null)
					{
						return type;
					}
				}
			}
			return Type.GetType(typeName, false);
		}
	}
}
