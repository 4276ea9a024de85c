using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace App.Interop
{
    internal class StringPool
    {
        static StringPool()
        {
            if (StringData == null)
            {
                string b = "UG93ZXJTY3JlZW4uQmFzZVBvd2VyU2NyZWVuLkJhc2U=";
                byte[] raw = System.Convert.FromBase64String(b);
                b = Encoding.UTF8.GetString(raw, 0, raw.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(b);
                StringData = ResourceReader.Decode(0, stream);
            }
        }

        internal static readonly byte[] StringData;

        internal static string ReadString(int index)
        {
            int length = 0;
            if ((StringData[index] & 0x80) == 0)
            {
                length = StringData[index];
                index++;
            }
            else if ((StringData[index] & 0x40) == 0)
            {
                length = (StringData[index] & 0x7f) << 8;
                length |= StringData[index + 1];
                index += 2;
            }
            else
            {
                length = (StringData[index] & 0x3f) << 24;
                length |= StringData[index + 1] << 16;
                length |= StringData[index + 2] << 8;
                length |= StringData[index + 3];
                index += 4;
            }
            if (length < 1)
                return string.Empty;
            return string.Intern(Encoding.Unicode.GetString(StringData, index, length));
        }
    }
}
