using System;
using System.IO;
using System.Reflection;

namespace A
{
	/// <summary>The basic cells' string table, read from an embedded resource.</summary>
	internal class NQ
	{
		static NQ()
		{
			if (NQ.s == null)
			{
				string resourceName = "UG93ZXJTY3JlZW4uQ2VsbHMuQmFzaWNQb3dlclNjcmVlbi5DZWxscy5CYXNpYw==";
				byte[] bytes = Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				NQ.s = PackedStream.Unpack(0, stream);
			}
		}

		internal static readonly byte[] s;

		internal static string A(int offset)
		{
			// GET LENGTH OF STRING
			int StringLen = 0;
			if ((NQ.s[offset] & 0x80) == 0)
			{
				StringLen = NQ.s[offset];
				offset += 1;
			}
			else if ((NQ.s[offset] & 0x40) == 0)
			{
				StringLen = ((((NQ.s[offset] & ~0x80) << 8) | NQ.s[offset + 1]));
				offset += 2;
			}
			else
			{
				StringLen  = (((NQ.s[offset] & ~0xc0) << 24));
				StringLen |= ((NQ.s[offset + 1] << 16));
				StringLen |= ((NQ.s[offset + 2] << 8));
				StringLen |= NQ.s[offset + 3];
				offset += 4;
			}
			if (StringLen < 1)
				return string.Empty;
			string S = System.Text.Encoding.Unicode.GetString(NQ.s, offset, StringLen);
			return string.Intern(S);
		}
	}
}
