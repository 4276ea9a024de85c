using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace App.Interop
{
	/// <summary>
	/// Decodes an embedded resource: a two-byte header (byte 0 complemented gives the flags) and the data,
	/// DES-encrypted and/or deflated as the flags say.
	/// </summary>
	internal static class ResourceReader
	{
		private const int EncryptedFlag = 2;
		private const int CompressedFlag = 8;

		private static readonly MemoryStream decrypted = new MemoryStream(0);
		private static readonly MemoryStream inflated = new MemoryStream(0);
		private static readonly object locker = new object();

		internal static byte[] Decode(int offset, Stream stream)
		{
			lock (locker)
			{
				Stream content = stream;
				MemoryStream decoded = null;

				int options = ~stream.ReadByte();
				stream.ReadByte();

				if ((options & EncryptedFlag) != 0)
				{
					DESCryptoServiceProvider des = new DESCryptoServiceProvider();
					byte[] iv = new byte[8];
					stream.Read(iv, 0, 8);
					des.IV = iv;
					byte[] key = new byte[8];
					stream.Read(key, 0, 8);
					if (Array.TrueForAll(key, b => b == 0))
					{
						key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
					}
					des.Key = key;

					decrypted.SetLength(0);
					ICryptoTransform transform = des.CreateDecryptor();
					int blockSize = transform.InputBlockSize;
					byte[] inBlock = new byte[blockSize];
					byte[] outBlock = new byte[transform.OutputBlockSize];
					int position = (int)stream.Position;
					for (; position + blockSize < stream.Length; position += blockSize)
					{
						stream.Read(inBlock, 0, blockSize);
						int count = transform.TransformBlock(inBlock, 0, blockSize, outBlock, 0);
						decrypted.Write(outBlock, 0, count);
					}
					int rest = (int)(stream.Length - position);
					stream.Read(inBlock, 0, rest);
					byte[] last = transform.TransformFinalBlock(inBlock, 0, rest);
					decrypted.Write(last, 0, last.Length);
					decrypted.Position = 0;
					content = decrypted;
					decoded = decrypted;
				}

				if ((options & CompressedFlag) != 0)
				{
					inflated.SetLength(0);
					using (DeflateStream inflate = new DeflateStream(content, CompressionMode.Decompress, true))
					{
						inflate.CopyTo(inflated);
					}
					decoded = inflated;
				}

				if (decoded != null)
				{
					return decoded.ToArray();
				}

				byte[] data = new byte[stream.Length - stream.Position];
				stream.Read(data, 0, data.Length);
				return data;
			}
		}

		private static byte[] GetPublicKeyToken(Assembly assembly)
		{
			byte[] token = assembly.GetName().GetPublicKeyToken();
			return (token != null && token.Length > 0) ? token : null;
		}
	}
}
