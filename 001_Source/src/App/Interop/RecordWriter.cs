using System;
using System.Drawing;
using System.IO;

namespace App.Interop
{
	/// <summary>
	/// Writes the fields of a record to a <see cref="FileTableBase"/> file.
	/// </summary>
	public class RecordWriter : BinaryWriter
	{
		public RecordWriter(Stream stream) : base(stream)
		{
		}

		public void WriteDateTime(DateTime value)
		{
			Write(value.ToBinary());
		}

		public void WriteColor(Color value)
		{
			Write(RecordTable.PackColor(value));
		}
	}
}
