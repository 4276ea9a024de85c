using CydaRo.Data;

namespace App.Interop
{
	/// <summary>
	/// Is told of the changes of a <see cref="RecordTable"/>.
	/// </summary>
	public interface IRecordListener
	{
		void RowAdded(int index, DBRow row);
		void RowUpdated(int index, DBRow row);
		void TableClosed();
		void TableDisposed();
	}
}
