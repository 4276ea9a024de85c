using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.IO;

using CydaRo.SDK;
using CydaRo.Client.Objects;
using System.Reflection;
using System.Security.Cryptography;
using System.IO.Compression;

namespace A
{
    // Reads data that was packed with optional encryption and compression
    class PackedStream
    {
        static private readonly object s_lock = new object();

        static private readonly int s_uMaxEncSize = int.MaxValue;
        static private readonly int s_uMaxBaseSize = int.MinValue;


        static PackedStream()
        {
            s_encRead = s_baseWrite = null;
            s_uMaxEncSize = int.MaxValue;
            s_uMaxBaseSize = int.MinValue;
            s_encRead = new MemoryStream(0);
            s_baseWrite = new MemoryStream(0);
        }
        
        /// <summary>
        /// Accesses the lock object
        /// </summary>
        static private object LockObject
        {
            get { return s_lock; }
        }

        /// <summary>
        /// Get the shorter assembly name portion from the long name
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        static private String GetShortAssemblyName(Assembly assembly)
        {
            string name = assembly.FullName;
            int n1 = name.IndexOf(",");
            if (n1 >= 0)
                name = name.Substring(0, n1);
            return name;
        }

        /// <summary>
        /// Obtain the public key token of the given assembly
        /// and invert it.
        /// </summary>
        /// <returns>inverted token</returns>
        static private byte[] GetInvertedPublicKeyToken(Assembly assembly)
        {
            // First you have to get the public key token of the assembly
            try
            {
                // seems as if Mono/Windows have slightly different formatting in assembly.FullName
                string fullname = assembly.FullName;
                int n1 = fullname.IndexOf("PublicKeyToken=");
                if (n1 < 0) 
                    n1 = fullname.IndexOf("publickeytoken=");
                if (n1 < 0)
                    return null;
                else
                    n1 += 15; 

                if ((fullname[n1] == 'n') || (fullname[n1] == 'N'))
                    return null;

                string token = fullname.Substring(n1,16);
                // int64 parse seems to cope with the upper case implicitly

                // convert it to an int64
                Int64 ourToken = Int64.Parse(token,NumberStyles.HexNumber);
                // then get the inverse of the public key token
                byte[] array = BitConverter.GetBytes(ourToken);
                Array.Reverse(array);
                return array;
            }
            catch
            {
            }

            return null;
        }

        static private MemoryStream s_baseWrite;
        static private MemoryStream s_encRead;
        /// <summary>
        /// unpack a previously packed stream of bytes and return the clean, 
        /// uncompressed, non-encrypted raw-data
        /// </summary>
        /// <param name="im"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        static internal byte[] Unpack(int im, Stream s)
        {
            lock (LockObject)
            {
                MemoryStream crypted = null;

                ushort flags = (ushort)s.ReadByte();
                flags = (ushort)~flags;
                // skip higher bytes
                for (int i = 1; i < 2; i++)
                {
                    s.ReadByte();
                }

                // do we have any encryption ?
                if ((flags & (ushort)0x2) != 0)
                {
                    // DES init code based on documented key/IV-protocol
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                    byte[] IV = new byte[8];
                    s.Read(IV, 0, 8);
                    des.IV = IV;

                    byte[] key = new byte[8];
                    s.Read(key, 0, 8);
                    // if all zero or similar, build key from assembly key token
                    bool zero = true;
                    foreach (byte b in key)
                    {
                        if (b != 0) { zero = false; break; }
                    }
                    if (zero) key = GetInvertedPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());

                    des.Key = key;

                    if (s_encRead == null)
                        if (s_uMaxEncSize == int.MaxValue)
                            s_encRead.Capacity = (int)s.Length;
                        else
                            s_encRead.Capacity = (int)s_uMaxEncSize;
                    s_encRead.SetLength(0);

                    ICryptoTransform dec = des.CreateDecryptor();
                    int uin = dec.InputBlockSize;
                    byte[] data = new byte[dec.OutputBlockSize];
                    byte[] read = new byte[dec.InputBlockSize];

                    // while we have full blocks
                    int pte = (int)s.Position;
                    for ( ; pte + uin < s.Length; pte += uin)
                    {
                        // read it fully and decrypt it
                        s.Read(read, 0, uin);
                        int uc = dec.TransformBlock(read, 0, uin, data, 0);
                        s_encRead.Write(data, 0, uc);
                    }

                    // final block from remaining stream
                    s.Read(read, 0, (int)(s.Length - pte));
                    byte[] par = dec.TransformFinalBlock(read, 0, (int)(s.Length - pte));
                    // and flush it into our encrypted pipe
                    s_encRead.Write(par, 0, par.Length);

                    // let the decrypted data path become next in the pipe
                    s = s_encRead;
                    s.Position = 0;
                    crypted = s_encRead;
                }

                // uncompress, if required
                if ((flags & 8) != 0)
                {
                    try
                    {
                        if (s_baseWrite == null)
                            if (s_uMaxBaseSize == int.MinValue)
                                s_baseWrite.Capacity = (int)s.Length * 2;
                            else
                                s_baseWrite.Capacity = (int)s_uMaxBaseSize;
                        s_baseWrite.SetLength(0);
                        DeflateStream ds = new DeflateStream(s, CompressionMode.Decompress);

                        int block = 1000;
                        byte[] write = new byte[block];
                        int read;
                        do
                        {
                            read = ds.Read(write, 0, block);
                            if (read > 0)
                                s_baseWrite.Write(write, 0, read);

                        } while (read > 0);

                        crypted = s_baseWrite;
                    }
                    catch (Exception) { }
                }

                if (crypted != null)
                    return crypted.ToArray();
                else
                {
                    byte[] inplace = new byte[s.Length - s.Position];
                    s.Read(inplace, 0, inplace.Length);
                    return inplace;
                }
            }

        }
    }
}
