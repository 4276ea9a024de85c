using System;
using System.IO;
using System.Reflection;

namespace A
{
	internal class DBB
	{
		static DBB()
		{
			if (DBB.s == null)
			{
				string resourceName = "R0FMTkVOSUEuUHJvdmlkZXJzLklRRmVlZEdBTE5FTklBLlByb3ZpZGVycy5JUUZlZWQ=";
				byte[] bytes = Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				DBB.s = CBB.A(0, stream);
			}
		}

		internal static readonly byte[] s;

		internal static string A(int offset)
		{
			int StringLen = 0;
			if ((DBB.s[offset] & 0x80) == 0)
			{
				StringLen = DBB.s[offset];
				offset += 1;
			}
			else if ((DBB.s[offset] & 0x40) == 0)
			{
				StringLen = ((((DBB.s[offset] & ~0x80) << 8) | DBB.s[offset + 1]));
				offset += 2;
			}
			else
			{
				StringLen  = (((DBB.s[offset] & ~0xc0) << 24));
				StringLen |= ((DBB.s[offset + 1] << 16));
				StringLen |= ((DBB.s[offset + 2] << 8));
				StringLen |= DBB.s[offset + 3];
				offset += 4;
			}
			if (StringLen < 1)
				return string.Empty;
			string S = System.Text.Encoding.Unicode.GetString(DBB.s, offset, StringLen);
			return string.Intern(S);
		}
	}
}
