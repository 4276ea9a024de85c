namespace A
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Security.Cryptography;

    internal class ResourceDecoder
    {
        private static readonly object syncRoot = new object();
        private static readonly MemoryStream decryptBuffer = new MemoryStream(0);
        private static readonly MemoryStream inflateBuffer = new MemoryStream(0);

        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int startIndex = fullName.IndexOf("PublicKeyToken=");
                if (startIndex < 0)
                {
                    startIndex = fullName.IndexOf("publickeytoken=");
                }
                if (startIndex < 0)
                {
                    return null;
                }
                startIndex += 15;
                if ((fullName[startIndex] == 'n') || (fullName[startIndex] == 'N'))
                {
                    return null;
                }
                string s = fullName.Substring(startIndex, 0x10);
                long token = long.Parse(s, System.Globalization.NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(token);
                Array.Reverse(bytes);
                return bytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] Decode(int index, Stream input)
        {
            lock (syncRoot)
            {
                Stream source = input;
                MemoryStream result = null;
                int flags = (ushort) ~input.ReadByte();
                input.ReadByte();
                if ((flags & 2) != 0)
                {
                    DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
                    byte[] iv = new byte[8];
                    input.Read(iv, 0, 8);
                    provider.IV = iv;
                    byte[] key = new byte[8];
                    input.Read(key, 0, 8);
                    bool keyIsEmpty = true;
                    foreach (byte value in key)
                    {
                        if (value != 0)
                        {
                            keyIsEmpty = false;
                            break;
                        }
                    }
                    if (keyIsEmpty)
                    {
                        key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                    }
                    provider.Key = key;
                    decryptBuffer.Position = 0L;
                    ICryptoTransform transform = provider.CreateDecryptor();
                    int blockSize = transform.InputBlockSize;
                    byte[] outputBlock = new byte[transform.OutputBlockSize];
                    byte[] inputBlock = new byte[transform.InputBlockSize];
                    int position = (int) input.Position;
                    while ((position + blockSize) < input.Length)
                    {
                        input.Read(inputBlock, 0, blockSize);
                        int written = transform.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
                        decryptBuffer.Write(outputBlock, 0, written);
                        position += blockSize;
                    }
                    int remaining = (int) (input.Length - position);
                    input.Read(inputBlock, 0, remaining);
                    byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, remaining);
                    decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                    source = decryptBuffer;
                    source.Position = 0L;
                    result = decryptBuffer;
                }
                if ((flags & 8) != 0)
                {
                    try
                    {
                        inflateBuffer.Position = 0L;
                        DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);
                        int chunkSize = 1000;
                        byte[] chunk = new byte[chunkSize];
                        int read;
                        do
                        {
                            read = inflater.Read(chunk, 0, chunkSize);
                            if (read > 0)
                            {
                                inflateBuffer.Write(chunk, 0, read);
                            }
                        }
                        while (read >= chunkSize);
                        result = inflateBuffer;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (result != null)
                {
                    return result.ToArray();
                }
                byte[] raw = new byte[input.Length - input.Position];
                input.Read(raw, 0, raw.Length);
                return raw;
            }
        }
    }
}
