using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Threading;

namespace A
{
    internal class ResourceDecoder
    {
        private static readonly object s_lock;
        private static readonly int s_decryptCapacity;
        private static readonly int s_inflateCapacity;
        private static readonly MemoryStream s_decrypted;
        private static readonly MemoryStream s_inflated;

        static ResourceDecoder()
        {
            ResourceDecoder.s_decrypted = null;
            ResourceDecoder.s_inflated = null;
            s_decryptCapacity = int.MaxValue;
            s_inflateCapacity = int.MinValue;
            s_decrypted = new MemoryStream(0);
            s_inflated = new MemoryStream(0);
            s_lock = new object();
        }

        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int index = fullName.IndexOf("PublicKeyToken=");
                if (index < 0) { index = fullName.IndexOf("publickeytoken="); }
                if (index < 0) { return null; }
                index += 15;
                if (fullName[index] == 'n' || fullName[index] == 'N') { return null; }
                string token = fullName.Substring(index, 16);
                long value = long.Parse(token, global::System.Globalization.NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(value);
                Array.Reverse(bytes);
                return bytes;
            }
            catch { }
            return null;
        }

        internal static byte[] Decode(int offset, Stream input)
        {
            object syncRoot;
            Monitor.Enter(syncRoot = ResourceDecoder.s_lock);
            try
            {
                Stream source = input;
                MemoryStream result = null;
                ushort flags = (ushort)input.ReadByte();
                flags = (ushort)~flags;
                for (int skip = 1; skip < 1 + 1; skip++) { input.ReadByte(); }
                if ((flags & 2) != 0)
                {
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    byte[] iv = new byte[8];
                    input.Read(iv, 0, 8);
                    des.IV = iv;
                    byte[] key = new byte[8];
                    input.Read(key, 0, 8);
                    bool emptyKey = true;
                    foreach (byte keyByte in key) { if (keyByte != 0) { emptyKey = false; break; } }
                    if (emptyKey) { key = ResourceDecoder.GetPublicKeyToken(Assembly.GetExecutingAssembly()); }
                    des.Key = key;

                    // initialize the memory buffer if needed
                    if (s_decrypted == null) { if (ResourceDecoder.s_decryptCapacity == int.MaxValue) { s_decrypted.Capacity = (int)input.Length; } else { s_decrypted.Capacity = ResourceDecoder.s_decryptCapacity; } }
                    s_decrypted.Position = 0;

                    ICryptoTransform transform = des.CreateDecryptor();
                    int inputBlockSize = transform.InputBlockSize;
                    byte[] outputBlock = new byte[transform.OutputBlockSize];
                    byte[] inputBlock = new byte[transform.InputBlockSize];

                    int position = (int)input.Position;
                    for (; position + inputBlockSize < input.Length; position += inputBlockSize)
                    {
                        input.Read(inputBlock, 0, inputBlockSize);
                        int written = transform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                        s_decrypted.Write(outputBlock, 0, written);
                    }
                    input.Read(inputBlock, 0, (int)(input.Length - position));
                    byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                    s_decrypted.Write(finalBlock, 0, finalBlock.Length);
                    source = ResourceDecoder.s_decrypted;
                    source.Position = 0;
                    result = ResourceDecoder.s_decrypted;
                }
                if ((flags & 8) != 0)
                {
                    try
                    {
                        if (s_inflated == null)
                        {
                            if (ResourceDecoder.s_inflateCapacity == int.MinValue) { s_inflated.Capacity = (int)source.Length * 2; }
                            else { s_inflated.Capacity = ResourceDecoder.s_inflateCapacity; }
                        }
                        s_inflated.Position = 0;
                        DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);
                        int bufferSize = 1000;
                        byte[] buffer = new byte[bufferSize];
                        int read;
                        do
                        {
                            read = inflater.Read(buffer, 0, bufferSize);
                            if (read > 0) { s_inflated.Write(buffer, 0, read); }
                        } while (read >= bufferSize);
                        result = ResourceDecoder.s_inflated;
                    }
                    catch (Exception) { }
                }
                if (result != null) { return result.ToArray(); }
                byte[] remaining = new byte[input.Length - input.Position];
                input.Read(remaining, 0, remaining.Length);
                return remaining;
            }
            finally { Monitor.Exit(syncRoot); }
        }
    }
}
