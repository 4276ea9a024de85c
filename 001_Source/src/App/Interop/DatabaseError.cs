namespace App.Interop
{
	/// <summary>
	/// Identifies the error a <see cref="DatabaseException"/> reports.
	/// </summary>
	public enum DatabaseError
	{
		None,
		InvalidFileFormat,
		InvalidIndexFormat,
		RowOutOfRange,
		InvalidTable,
		InvalidTableFormat,
		NoCurrentRow,
	}
}
