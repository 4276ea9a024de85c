using System;
using System.IO;
using System.Reflection;

namespace A
{
	/// <summary>The client's string table, read from an embedded resource.</summary>
	internal class DK
	{
		static DK()
		{
			if (DK.s == null)
			{
				string resourceName = "UG93ZXJTY3JlZW4uQ2xpZW50UG93ZXJTY3JlZW4uQ2xpZW50";
				byte[] bytes = Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				DK.s = ResourceDecoder.Decode(0, stream);
			}
		}

		internal static readonly byte[] s;

		internal static string A(int offset)
		{
			// GET LENGTH OF STRING
			int StringLen = 0;
			if ((DK.s[offset] & 0x80) == 0)
			{
				StringLen = DK.s[offset];
				offset += 1;
			}
			else if ((DK.s[offset] & 0x40) == 0)
			{
				StringLen = ((((DK.s[offset] & ~0x80) << 8) | DK.s[offset + 1]));
				offset += 2;
			}
			else
			{
				StringLen  = (((DK.s[offset] & ~0xc0) << 24));
				StringLen |= ((DK.s[offset + 1] << 16));
				StringLen |= ((DK.s[offset + 2] << 8));
				StringLen |= DK.s[offset + 3];
				offset += 4;
			}
			if (StringLen < 1)
				return string.Empty;
			string S = System.Text.Encoding.Unicode.GetString(DK.s, offset, StringLen);
			return string.Intern(S);
		}
	}
}
