using System;

namespace App.Interop
{
	/// <summary>
	/// The type and assembly parts of an assembly qualified type name.
	/// </summary>
	public class AssemblyTypeName
	{
		private readonly string typeName;
		private readonly string assemblyName;

		public AssemblyTypeName(string qualifiedName)
		{
			int split = FindSeparator(qualifiedName);
			if (split < 0)
			{
				this.typeName = qualifiedName.Trim();
				this.assemblyName = string.Empty;
			}
			else
			{
				this.typeName = qualifiedName.Substring(0, split).Trim();
				this.assemblyName = qualifiedName.Substring(split + 1).Trim();
			}
		}

		public AssemblyTypeName(string assemblyName, string typeName)
		{
			this.assemblyName = assemblyName ?? string.Empty;
			this.typeName = typeName ?? string.Empty;
		}

		public string TypeName
		{
			get { return this.typeName; }
		}

		public string AssemblyName
		{
			get { return this.assemblyName; }
		}

		/// <summary>
		/// The assembly qualified name: "type, assembly".
		/// </summary>
		public string FullName
		{
			get { return (this.assemblyName.Length > 0) ? this.typeName + ", " + this.assemblyName : this.typeName; }
		}

		// the first comma outside the brackets of generic arguments
		private static int FindSeparator(string name)
		{
			int depth = 0;
			for (int i = 0; i < name.Length; i++)
			{
				switch (name[i])
				{
					case '[': depth++; break;
					case ']': depth--; break;
					case ',':
						if (depth == 0)
						{
							return i;
						}
						break;
				}
			}
			return -1;
		}
	}
}
