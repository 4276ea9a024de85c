using System;
using System.IO;
using CydaRo.SDK;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// The children of a library group.
	/// </summary>
	[Serializable]
	public class NamedObjectList : PSList<NamedObject>
	{
		public NamedObjectList()
		{
		}

		public NamedObject Find(ObjectType objectType, string name)
		{
			for (int i = 0, n = Count; i < n; i++)
			{
				NamedObject o = this[i];
				if ((objectType == ObjectType.Named || o.ObjectType == objectType) && o.CompareName(name) == 0)
				{
					return o;
				}
			}
			return null;
		}

		public NamedObject FindNested(ObjectType objectType, string nestedName)
		{
			if (string.IsNullOrEmpty(nestedName))
			{
				return null;
			}
			int nSeparator = nestedName.IndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
			if (nSeparator < 0)
			{
				return Find(objectType, nestedName);
			}
			NamedObject group = Find(ObjectType.Named, nestedName.Substring(0, nSeparator));
			if (group == null || group.Children == null)
			{
				return null;
			}
			return group.Children.FindNested(objectType, nestedName.Substring(nSeparator + 1));
		}
	}
}
