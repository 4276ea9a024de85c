namespace App.Interop
{
	/// <summary>
	/// The kind of data a <see cref="DataDescriptor"/> describes.
	/// </summary>
	public enum DataKind
	{
		Boolean,
		Char,
		Single,
		Double,
		Decimal,
		SByte,
		Int16,
		Int32,
		Int64,
		UInt16,
		UInt32,
		String,
		DateTime,
		TimeSpan,
		Point,
		Color,
	}
}
