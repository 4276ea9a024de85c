using System;
using System.Drawing;
using System.IO;

namespace App.Interop
{
	/// <summary>
	/// Reads the fields of a record from a <see cref="FileTableBase"/> file.
	/// </summary>
	public class RecordReader : BinaryReader
	{
		public RecordReader(Stream stream) : base(stream)
		{
		}

		public DateTime ReadDateTime()
		{
			return DateTime.FromBinary(ReadInt64());
		}

		public Color ReadColor()
		{
			return RecordTable.UnpackColor(ReadUInt32());
		}
	}
}
