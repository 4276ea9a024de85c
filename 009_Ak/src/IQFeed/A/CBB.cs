using System.IO;

namespace A
{
	/// <summary>Reads an embedded resource stored plain: a two-byte header (0xFF, unused), then the data.</summary>
	internal static class CBB
	{
		internal static byte[] A(int offset, Stream stream)
		{
			stream.ReadByte();
			stream.ReadByte();
			byte[] data = new byte[stream.Length - stream.Position];
			stream.Read(data, 0, data.Length);
			return data;
		}
	}
}
