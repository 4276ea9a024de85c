/*
 * Decodes a Base64 string into a manifest resource name, reads that resource through
 * ChartDialogSerializer.BeginRead into a static byte table, and returns interned strings stored in
 * the table at given offsets.
 */
using System;
using System.Drawing.Drawing2D;
using System.Text;
using System.Reflection;
using System.IO;

namespace A
{
	internal class XT
	{
		static XT()
		{
			if (XT.s == null)
			{
				string resourceName = "UFNQLkNlbGxzLkNoYXJ0c1BTUC5DZWxscy5DaGFydHM=";
				byte[] bytes = Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				XT.s = GALNENIA.Cells.Charts.Chart.ChartDialogSerializer.BeginRead(0, stream);
			}
		}

		internal static readonly byte[] s;

		internal static string A(int offset)
		{
			// GET LENGTH OF STRING
			int StringLen = 0;
			// The length prefix has a variable size. A clear high bit means one byte (0–127). Bits
			// 10 mean two bytes: 0x81 0x02 gives (0x01<<8)|0x02 = 258. Bits 11 mean four bytes.
			if ((XT.s[offset] & 0x80) == 0)
			{
				StringLen = XT.s[offset];
				offset += 1;
			}
			else if ((XT.s[offset] & 0x40) == 0)
			{
				StringLen = ((((XT.s[offset] & ~0x80) << 8) | XT.s[offset + 1]));
				offset += 2;
			}
			else
			{
				StringLen  = (((XT.s[offset] & ~0xc0) << 24));
				StringLen |= ((XT.s[offset + 1] << 16));
				StringLen |= ((XT.s[offset + 2] << 8));
				StringLen |= XT.s[offset + 3];
				offset += 4;
			}
			if (StringLen < 1)
				return string.Empty;
			// The length counts bytes of UTF-16, so 258 bytes give 129 characters; interning makes
			// repeated reads of one offset share a single instance.
			string S = System.Text.Encoding.Unicode.GetString(XT.s, offset, StringLen);
			return string.Intern(S);
		}
	}
}
