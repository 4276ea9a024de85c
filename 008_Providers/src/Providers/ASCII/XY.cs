using System.IO;
using System.IO.Compression;

namespace A
{
	/// <summary>Decodes an embedded resource: a header of options, then the data, compressed if flagged.</summary>
	internal class XY
	{
		private const int CompressedFlag = 8;

		internal static byte[] A(int offset, Stream stream)
		{
			int options = ~stream.ReadByte() & 0xFF;
			stream.ReadByte();
			Stream content = stream;
			if ((options & CompressedFlag) != 0)
			{
				content = new DeflateStream(stream, CompressionMode.Decompress);
			}
			MemoryStream data = new MemoryStream();
			content.CopyTo(data);
			return data.ToArray();
		}
	}
}
