using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace A
{
    internal class ResourceStrings
    {
        internal static readonly byte[] s_data;

        #region Constructors (1) 

        static ResourceStrings()
        {
            if (ResourceStrings.s_data == null) { string name = "UFNQLk92ZXJsYXlzLkJhc2ljUFNQLk92ZXJsYXlzLkJhc2lj"; byte[] bytes = Convert.FromBase64String(name); name = Encoding.UTF8.GetString(bytes, 0, bytes.Length); Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name); ResourceStrings.s_data = ResourceDecoder.Decode(0, stream); }
        }

        #endregion Constructors 

        internal static string Get(int offset)
        {
            int length = 0;
            if ((s_data[offset] & 128) == 0)
            {
                length = s_data[offset];
                offset++;
            }
            else if ((s_data[offset] & 64) == 0)
            {
                length = (s_data[offset] & ~128) << 8;
                length |= s_data[offset + 1];
                offset += 2;
            }
            else
            {
                length = (s_data[offset] & ~192) << 24;
                length |= s_data[offset + 1] << 16;
                length |= s_data[offset + 2] << 8;
                length |= s_data[offset + 3];
                offset += 4;
            }
            if (length < 1) { return string.Empty; }
            string text = Encoding.Unicode.GetString(s_data, offset, length);
            return string.Intern(text);
        }
    }
}
