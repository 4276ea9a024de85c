namespace A
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal class StringTable
    {
        internal static readonly byte[] data;

        static StringTable()
        {
            if (data == null)
            {
                string str = "UFNQLkNlbGxzLkJveGVzUFNQLkNlbGxzLkJveGVz";
                byte[] buffer = Convert.FromBase64String(str);
                str = Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                Stream input = Assembly.GetExecutingAssembly().GetManifestResourceStream(str);
                data = ResourceDecoder.Decode(0, input);
            }
        }

        internal static string Get(int offset)
        {
            int length;
            if ((data[offset] & 0x80) == 0)
            {
                length = data[offset];
                offset++;
            }
            else if ((data[offset] & 0x40) == 0)
            {
                length = (data[offset] & 0x7f) << 8;
                length |= data[offset + 1];
                offset += 2;
            }
            else
            {
                length = (data[offset] & 0x3f) << 0x18;
                length |= data[offset + 1] << 0x10;
                length |= data[offset + 2] << 8;
                length |= data[offset + 3];
                offset += 4;
            }
            if (length < 1)
            {
                return string.Empty;
            }
            string s = Encoding.Unicode.GetString(data, offset, length);
            return string.Intern(s);
        }
    }
}
