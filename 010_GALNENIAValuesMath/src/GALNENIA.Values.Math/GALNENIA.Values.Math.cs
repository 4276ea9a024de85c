/*
 * Reads an embedded manifest resource, undoes the transforms its header flags request, and serves
 * length-prefixed strings from the result; the OR operator plugin sits alongside. StringTable's
 * static constructor passes the resource to ResourceDecoder.Decode, which may DES-decrypt and then
 * inflate it through static buffers used under one lock. GetString reads a variable-width length
 * and a UTF-16 run at a caller-given byte offset. OrOperator joins two condition series with TA.Or
 * through the boolean operator base.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;

namespace GALNENIA.Values.Math.Resources {
internal class ResourceDecoder {
	/// <summary>
	/// Lock object held for the whole of Decode, so the static buffers below are used by one call
	/// at a time.
	/// </summary>
	private static readonly object syncRoot;
	private static readonly int decryptCapacity;
	private static readonly int inflateCapacity;
	private static readonly System.IO.MemoryStream decryptBuffer;
	private static readonly System.IO.MemoryStream inflateBuffer;
	
	static ResourceDecoder() {
		decryptBuffer = null;
		inflateBuffer = null;
		decryptCapacity = int.MaxValue;
		inflateCapacity = int.MinValue;
		decryptBuffer = new System.IO.MemoryStream(0);
		inflateBuffer = new System.IO.MemoryStream(0);
		syncRoot = new System.Object();
	}

	/// <summary>
	/// Returns the eight token bytes in display-name order, or null when there is no token, the
	/// token is null or parsing fails; e.g. 0123456789abcdef parses to one Int64, and reversing
	/// BitConverter's bytes on a little-endian machine gives 01 23 45 67 89 AB CD EF.
	/// </summary>
	private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly) {
		try {
			string fullName = assembly.FullName;
			int startOfKey = fullName.IndexOf("PublicKeyToken=");
			if (startOfKey < 0) {
				startOfKey = fullName.IndexOf("publickeytoken=");
			}
			if (startOfKey < 0) {
				return null;
			}
			// Skip the 15 characters of the "PublicKeyToken=" prefix to reach the value.
			startOfKey += 15;
			if (fullName[startOfKey] == 'n' || fullName[startOfKey] == 'N') {
				return null;
			}
			string token = fullName.Substring(startOfKey, 16);
			long longToken = System.Int64.Parse(token, System.Globalization.NumberStyles.HexNumber);
			byte[] bytes = System.BitConverter.GetBytes(longToken);
			System.Array.Reverse(bytes);
			return bytes;
		}
		catch {

		}
		return null;
	}
	
	internal static byte[] Decode(int count, System.IO.Stream rsrcStream) {
		System.IO.Stream stream = rsrcStream;
		System.IO.MemoryStream memoryStream = null;
		lock (ResourceDecoder.syncRoot) {
			// The first header byte is stored complemented; after inverting, bit 0x2 requests DES
			// decryption and bit 0x8 requests deflate decompression.
			ushort mask = (ushort)rsrcStream.ReadByte();
			mask = (ushort)~mask;
			// Consumes the second header byte unread; the count argument is overwritten here, so
			// its incoming value has no effect.
			for (count = 1; count < 2; ++count) {
				rsrcStream.ReadByte();
			}
			if ((mask & 0x2) != 0) {
				System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();
				byte[] iv = new byte[8];
				// The header continues with the 8-byte IV and then the 8-byte key.
				rsrcStream.Read(iv, 0, 8);
				des.IV = iv;
				byte[] key = new byte[8];
				rsrcStream.Read(key, 0, 8);
				bool zero = true;
				foreach (byte b in key) {
					if (b != 0) {
						zero = false;
						break;
					}
				}
				// When every key byte read is zero, the key is replaced by the executing
				// assembly's public key token.
				if (zero) {
					key = GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
				}
				des.Key = key;
				if (ResourceDecoder.decryptBuffer == null) {
					if (ResourceDecoder.decryptCapacity == int.MaxValue) {
						ResourceDecoder.decryptBuffer.Capacity = (int)rsrcStream.Length;
					}
					else {
						ResourceDecoder.decryptBuffer.Capacity = ResourceDecoder.decryptCapacity;
					}
				}
				ResourceDecoder.decryptBuffer.Position = 0;
				System.Security.Cryptography.ICryptoTransform transform = des.CreateDecryptor();
				int inSize = transform.InputBlockSize;
				byte[] outBytes = new byte[transform.OutputBlockSize];
				byte[] inBytes = new byte[transform.InputBlockSize];
				int position = (int)rsrcStream.Position;
				// Blocks go through TransformBlock only while more bytes follow, so the last block
				// is left for TransformFinalBlock to unpad; with a 42-byte stream, 18 header bytes
				// and 8-byte blocks, the streamed blocks start at 18 and 26 and bytes 34 to 41
				// form the final one.
				for (; position + inSize < rsrcStream.Length; position += inSize) {
					rsrcStream.Read(inBytes, 0, inSize);
					int outCount = transform.TransformBlock(inBytes, 0, inSize, outBytes, 0);
					ResourceDecoder.decryptBuffer.Write(outBytes, 0, outCount);
				}
				rsrcStream.Read(inBytes, 0, (int)(rsrcStream.Length - position));
				byte[] finalBytes = transform.TransformFinalBlock(inBytes, 0, (int)(rsrcStream.Length - position));
				ResourceDecoder.decryptBuffer.Write(finalBytes, 0, finalBytes.Length);
				stream = ResourceDecoder.decryptBuffer;
				stream.Position = 0;
				memoryStream = ResourceDecoder.decryptBuffer;
			}
			if ((mask & 0x8) != 0) {
				try {
					if (ResourceDecoder.inflateBuffer == null) {
						if (ResourceDecoder.inflateCapacity == int.MinValue) {
							ResourceDecoder.inflateBuffer.Capacity = (int)stream.Length * 2;
						}
						else {
							ResourceDecoder.inflateBuffer.Capacity = ResourceDecoder.inflateCapacity;
						}
					}
					ResourceDecoder.inflateBuffer.Position = 0;
					System.IO.Compression.DeflateStream decompressor = new System.IO.Compression.DeflateStream(stream, System.IO.Compression.CompressionMode.Decompress);
					int outSize = 1000;
					byte[] outBytes = new byte[outSize];
					int outCount;
					// Copies in 1000-byte chunks and stops after the first read that returns fewer
					// bytes than asked.
					do {
						outCount = decompressor.Read(outBytes, 0, outSize);
						if (outCount > 0) {
							ResourceDecoder.inflateBuffer.Write(outBytes, 0, outCount);
						}
					}
					while (outCount >= outSize);
					memoryStream = ResourceDecoder.inflateBuffer;
				}
				catch (System.Exception) {

				}
			}
			if (memoryStream != null) {
				return memoryStream.ToArray();
			}
			else {
				// With neither flag set, the bytes after the two header bytes are returned as they
				// are.
				byte[] outBytes = new byte[rsrcStream.Length - rsrcStream.Position];
				rsrcStream.Read(outBytes, 0, outBytes.Length);
				return outBytes;
			}
		}
	}
}
}

namespace GALNENIA.Values.Math.Resources {
internal class StringTable {
	internal static readonly byte[] data;
	
	static StringTable() {
		if (data == null) {
			// The manifest resource name is stored as Base64 of its UTF-8 bytes.
			string str = "UFNQLlZhbHVlcy5NYXRoUFNQLlZhbHVlcy5NYXRo";
			byte[] _bytes = System.Convert.FromBase64String(str);
			str = System.Text.Encoding.UTF8.GetString(_bytes, 0, _bytes.Length);
			System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(str);
			data = ResourceDecoder.Decode(0, stream);
		}
	}

	/// <summary>
	/// count is the byte offset of a length prefix in data, and the length counts bytes of UTF-16
	/// text that follow it. A clear high bit means a one-byte length up to 127; 10 in the top bits
	/// means two bytes holding 14 bits; 11 means four bytes holding 30 bits. For example 0x81 0x04
	/// gives 0x104 = 260 bytes, 130 characters, starting two bytes later.
	/// </summary>
	internal static string GetString(int count) {
		int length = 0;
		if ((StringTable.data[count] & 0x80) == 0) {
			length = StringTable.data[count];
			count++;
		}
		else if ((StringTable.data[count] & 0x40) == 0) {
			length = (StringTable.data[count] & ~0x80) << 8;
			length |= StringTable.data[count + 1];
			count += 2;
		}
		else {
			length = (StringTable.data[count] & ~0xC0) << 24;
			length |= StringTable.data[count + 1] << 16;
			length |= StringTable.data[count + 2] << 8;
			length |= StringTable.data[count + 3];
			count += 4;
		}
		if (length < 1) {
			return string.Empty;
		}
		string str = System.Text.Encoding.Unicode.GetString(StringTable.data, count, length);
		// Interning makes repeated lookups of the same text return one shared string instance.
		return string.Intern(str);
	}
}
}

namespace GALNENIA.Values.Math.Operators
{
    using System;
    using CydaRo.SDK;
    using CydaRo.SDK.Plugins;
    using CydaRo.SDK.Analytics;
    using GALNENIA.Values.Math.Resources;

	#region OrOperator
	[Serializable]
	public class OrOperator : BinaryLogOperator
	{

		public OrOperator()
		{ }

		public static readonly PluginItem PluginInfo 		= new PluginItem(typeof(OrOperator), PluginType.Value, Properties.Resources.sOrOperator, OrOperator.ConditionTypes);
		public const long ConditionTypes = 134217728L;
		private static readonly PluginListItem[] listItems	= new PluginListItem[]	{new PluginListItem(PluginType.Value, PropertyCaption.Condition, PluginListItemStyle.Normal, new TypeStyles(OrOperator.ConditionTypes)),
																			 new PluginListItem(PluginType.Value, PropertyCaption.Condition2, PluginListItemStyle.Link, new TypeStyles(OrOperator.ConditionTypes))};
		
		public override PluginItem Item
		{
			get
            {
                return OrOperator.PluginInfo;
            }
		}

		public override PluginListItem[] ListItems
		{
			get
            {
                return OrOperator.listItems;
            }
		}


		protected override string TextFormat
		{
			get
			{
				return Properties.Resources.sOrFormat;
			}
		}

		public override int TopicId
		{
			get
			{
				return 8610;
			}
		}

		public override bool Operate(ref BoolSeries result, BoolSeries first, BoolSeries second)
        {
			return TA.Or(ref result, first, second);
        }
	}
	#endregion
}
