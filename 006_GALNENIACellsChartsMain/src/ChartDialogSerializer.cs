/*
 * Reads a two-byte header from a stream, then returns the payload, which may need DES decryption,
 * Deflate decompression, both or neither, as the inverted flag bits of the first byte decide.
 * Decrypted and inflated data go into two static MemoryStreams that every call reuses, so
 * BeginRead holds a lock for its whole body. When both flags are set, decryption runs first and
 * its output feeds the decompressor. The result is always returned as a new byte array copied from
 * whichever stream was used.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Globalization;
using System.Threading;


namespace GALNENIA.Cells.Charts.Chart
{
	class ChartDialogSerializer
	{
		/// <summary>
		/// Lock held by BeginRead so that only one caller at a time uses decryptStr and inflateStr.
		/// </summary>
		static readonly object decompressSynclock;
		static readonly int deflateBuffer = Int32.MaxValue;
		static readonly int inflateBuffer = Int32.MinValue;
		static readonly MemoryStream decryptStr = null;
		static readonly MemoryStream inflateStr = null;
		static ChartDialogSerializer()
		{
			decryptStr = null;
			inflateStr = null;
			deflateBuffer = Int32.MaxValue;
			inflateBuffer = Int32.MinValue;
			decryptStr = new MemoryStream(0);
			inflateStr = new MemoryStream(0);
			decompressSynclock = new object();
		}
		public ChartDialogSerializer() { }
		// Methods
		private static string AssemblyName(Assembly an)
		{
			string fullName = an.FullName;
			int index = fullName.IndexOf(',');
			if (index >= 0)
			{
				fullName = fullName.Substring(0, index);
			}
			return fullName;
		}
		/// <summary>
		/// Finds "PublicKeyToken=" in either casing and skips its 15 characters. A token starting
		/// with n (the text "null") returns null. Otherwise 16 hex characters are parsed into a
		/// long, and the BitConverter bytes are reversed so they follow the text order on
		/// little-endian machines. For example, 0123456789abcdef becomes 01 23 45 67 89 AB CD EF.
		/// Any failure, such as a token that is too short, returns null.
		/// </summary>
		private static byte[] GetPublicKeyToken(Assembly an)
		{
			try
			{
				string fullName = an.FullName;
				int index = fullName.IndexOf("PublicKeyToken=");
				if (index < 0)
				{
					index = fullName.IndexOf("publickeytoken=");
				}
				if (index < 0)
				{
					return null;
				}
				index += 15;
				if (fullName[index] == 'n' || fullName[index] == 'N')
				{
					return null;
				}
				string tokenText = fullName.Substring(index, 16);
				long token = long.Parse(tokenText, NumberStyles.HexNumber);
				byte[] tokenBytes = BitConverter.GetBytes(token);
				Array.Reverse(tokenBytes);
				return tokenBytes;
			}
			catch
			{
			}
			return null;
		}
		internal static byte[] BeginRead(int size, Stream input)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = decompressSynclock);
			try
			{
				Stream source = input;
				MemoryStream result = null;
				// The flag byte is stored inverted: 0xF5 inverts to 0x0A in the low byte, which
				// sets both bit 2 (decrypt) and bit 8 (inflate). At end of stream ReadByte returns
				// -1, which becomes 0xFFFF and inverts to 0, so no flag is set.
				ushort flags = (ushort)input.ReadByte();
				flags = (ushort)(~flags);
				// Skips the second header byte.
				for (int i = 1; i < 2; i++)
				{
					input.ReadByte();
				}
				if ((flags & 2) != 0)
				{
					DESCryptoServiceProvider des = new DESCryptoServiceProvider();
					// The 8-byte IV and the 8-byte key follow the header, in that order.
					byte[] iv = new byte[8];
					input.Read(iv, 0, 8);
					des.IV = iv;
					byte[] key = new byte[8];
					input.Read(key, 0, 8);
		
					bool allZero = true;
					foreach (byte b in key)
					{
						if (b != 0)
						{
							allZero = false;
							break;
						}
					}
					// An all-zero key field means the key is taken from this assembly's public key
					// token instead.
					if (allZero)
					{
						key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
					}
					des.Key = key;
					if (decryptStr == null)
					{
						if (deflateBuffer == Int32.MaxValue)
						{
							decryptStr.Capacity = (int)input.Length;
						}
						else
						{
							decryptStr.Capacity = deflateBuffer;
						}
					}
					// The stream is shared, so earlier contents are cleared before writing.
					decryptStr.Position = 0L;
					decryptStr.SetLength(0L);

					ICryptoTransform transform = des.CreateDecryptor();
					int inputBlockSize = transform.InputBlockSize;
					byte[] outputBuffer = new byte[transform.OutputBlockSize];
					byte[] inputBuffer = new byte[transform.InputBlockSize];
					int position = (int)input.Position;
					// Only blocks that leave at least one byte after them are transformed here, so
					// the last block, full or partial, goes to TransformFinalBlock, which removes
					// the padding. With 8-byte blocks and 24 bytes left, the loop runs twice and
					// the final 8 bytes go through TransformFinalBlock.
					while ((position + inputBlockSize) < input.Length)
					{
						input.Read(inputBuffer, 0, inputBlockSize);
						int written = transform.TransformBlock(inputBuffer, 0, inputBlockSize, outputBuffer, 0);
						decryptStr.Write(outputBuffer, 0, written);
						position += inputBlockSize;
					}

					// the last block
					input.Read(inputBuffer, 0, (int)(input.Length - position));
					byte[] finalBlock = transform.TransformFinalBlock(inputBuffer, 0, (int)(input.Length - position));
					decryptStr.Write(finalBlock, 0, finalBlock.Length);
					// The decrypted bytes, rewound to the start, become the input for the inflate
					// step.
					source = decryptStr;
					source.Position = 0L;
					result = decryptStr;
				}
				if ((flags & 8) != 0)
				{
					try
					{
						if (inflateStr == null)
						{
							if (ChartDialogSerializer.inflateBuffer == Int32.MinValue)
							{
								inflateStr.Capacity = (int)source.Length * 2;
							}
							else
							{
								inflateStr.Capacity = ChartDialogSerializer.inflateBuffer;
							}
						}
						inflateStr.Position = 0L;
						inflateStr.SetLength(0L);
						// Inflates in 1000-byte chunks until Read returns 0.
						System.IO.Compression.DeflateStream deflate = new System.IO.Compression.DeflateStream(source, System.IO.Compression.CompressionMode.Decompress);
						int chunkSize = 1000;
						byte[] chunk = new byte[chunkSize];
						int read = 0;
						do
						{
							read = deflate.Read(chunk, 0, chunkSize);
							if (read > 0)
							{
								inflateStr.Write(chunk, 0, read);
							}
						}
						while (read > 0);
						// If inflation throws, result keeps its earlier value, so the decrypted
						// bytes, or the raw remainder when nothing was decrypted, are returned.
						result = inflateStr;
					}
					catch (Exception)
					{
						
					}
				}
	
				if (result != null)
				{
					return result.ToArray();
				}
				// With neither flag set, the rest of the input after the header is returned
				// unchanged.
				byte[] rest = new byte[input.Length - input.Position];
				input.Read(rest, 0, rest.Length);
				return rest;
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}
	}
}
