using System;
using System.IO;
using System.Reflection;

namespace A
{
	/// <summary>The provider's string table, read from an embedded resource.</summary>
	internal class YY
	{
		static YY()
		{
			if (YY.s == null)
			{
				string resourceName = "UFNQLlByb3ZpZGVycy5BU0NJSVBTUC5Qcm92aWRlcnMuQVNDSUk=";
				byte[] bytes = Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				YY.s = XY.A(0, stream);
			}
		}

		internal static readonly byte[] s;

		internal static string A(int offset)
		{
			// GET LENGTH OF STRING
			int StringLen = 0;
			if ((YY.s[offset] & 0x80) == 0)
			{
				StringLen = YY.s[offset];
				offset += 1;
			}
			else if ((YY.s[offset] & 0x40) == 0)
			{
				StringLen = ((((YY.s[offset] & ~0x80) << 8) | YY.s[offset + 1]));
				offset += 2;
			}
			else
			{
				StringLen  = (((YY.s[offset] & ~0xc0) << 24));
				StringLen |= ((YY.s[offset + 1] << 16));
				StringLen |= ((YY.s[offset + 2] << 8));
				StringLen |= YY.s[offset + 3];
				offset += 4;
			}
			if (StringLen < 1)
				return string.Empty;
			string S = System.Text.Encoding.Unicode.GetString(YY.s, offset, StringLen);
			return string.Intern(S);
		}
	}
}
