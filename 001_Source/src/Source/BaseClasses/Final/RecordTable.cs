/*
 * Base for file tables whose subclasses read rows with CreateRow and write them with WriteRow; it
 * adds listener notifications and an optional offset index. If the base reports a record size of
 * -1 while initializing, an OffsetIndex is created and Append stores each row's start offset in
 * it. The index then supplies RowCount and GetOffset; otherwise the base supplies both. Appends
 * and updates happen under the table lock, and listeners are notified after it is released. Colors
 * pack into a uint as a kind byte above 24 value bits.
 */
using System;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.Data;

namespace App.Interop
{
	public abstract class RecordTable : FileTableBase
	{
		/// <summary>
		/// This field is non-null only after InitializeIndex saw a record size of -1.
		/// </summary>
		OffsetIndex offsetIndex;
		private static string prefix = StringPool.ReadString(3000);
		private enum ColorKind
		{
			Empty,
			Known,
			Argb,
		}
		public RecordTable(){}
		public RecordTable(string folder, string name, StorageFlags flags) :
		base(folder, name, flags){}
		public RecordTable(string folder, string name) :
		base(folder, name, StorageFlags.Default){}
		/// <summary>
		/// The top byte picks the kind and the low 24 bits hold the value. 0x02FF8000 gives an
		/// opaque Argb color with red 255, green 128 and blue 0. A Known value that KnownColor does
		/// not define, or an unknown kind, gives Color.Empty.
		/// </summary>
		public static Color UnpackColor(uint value)
		{
			RecordTable.ColorKind c = (RecordTable.ColorKind) (int) ((value & 4278190080u) >> 24);
			int argb = (int) (value & 16777215);
			switch (c)
			{
			case RecordTable.ColorKind.Known:
			{
				if (Enum.IsDefined(typeof(KnownColor), argb))
				{
					return Color.FromKnownColor((KnownColor)Enum.ToObject(typeof(KnownColor), argb));
				}
				return Color.Empty;
			}
			case RecordTable.ColorKind.Argb:
			{
				return Color.FromArgb(255, Color.FromArgb(argb));
			}
			case RecordTable.ColorKind.Empty:
			default:
			{
				return Color.Empty;
			}
			}
		}
		/// <summary>
		/// Alpha is dropped for Argb colors, so a translucent color unpacks as opaque. A known
		/// color stores its KnownColor number under kind byte 1.
		/// </summary>
		public static uint PackColor(Color color)
		{
			RecordTable.ColorKind c;
			int num;
			if (color.IsEmpty)
			{
				c = RecordTable.ColorKind.Empty;
				num = 0;
			}
			else if (color.IsKnownColor)
			{
				c = RecordTable.ColorKind.Known;
				num = (int)color.ToKnownColor();
			}
			else
			{
				c = RecordTable.ColorKind.Argb;
				num = (color.ToArgb() & 16777215);
			}
			return ((uint)c << 24) | (uint)num;
		}
		protected abstract DBRow CreateRow();
		protected abstract void WriteRow(DBRow row);
		protected abstract DataDescriptor[] Columns {get;}
		protected abstract DBRow DefaultRow {get;}
		/// <summary>
		/// Listeners get TableClosed only if the file was open, and the offset index is disposed
		/// after the base has released its resources.
		/// </summary>
		protected override void ReleaseResources()
		{
			if (base.IsOpen)
			{
				this.NotifyClosed();
			}
			base.ReleaseResources();
			if (this.offsetIndex != null)
			{
				this.offsetIndex.Dispose();
				this.offsetIndex = null;
			}
		}
		public override void OpenFile()
		{
			try
			{
				base.EnterLock();
				base.OpenFile();
				// After opening, the file at this table's path with its extension changed to the
				// index prefix is deleted.
				string indexPath = System.IO.Path.ChangeExtension(this.FilePath, OffsetIndex.IndexPrefix);
				BufferedFileReader.DeleteFile(indexPath);
			}
			finally
			{
				base.ExitLock();
			}
		}
		protected override void InitializeIndex()
		{
			// Does nothing once the table is open. A failure releases all resources, including any
			// index already built, before rethrowing. Only the Default bit of the flags is passed
			// to the index.
			if (!base.IsOpen)
			{
				try
				{
					base.InitializeIndex();
					int recordSize = base.RecordSize;
					if (recordSize == -1)
					{
						this.offsetIndex = new OffsetIndex(this.Folder, base.TableName, base.Flags & StorageFlags.Default);
					}
				}
				catch (Exception ex)
				{
					this.ReleaseResources();
					throw ex;
				}
			}
		}
		protected override bool Close()
		{
			// Listeners hear TableDisposed only when the base close succeeds.
			bool flag = base.Close();
			if (flag)
			{
				this.NotifyDisposed();
			}
			return flag;
		}
		public static string Prefix
		{
			get
			{
				return RecordTable.prefix;
			}
			set
			{
				RecordTable.prefix = value;
			}
		}
		public override void Reload()
		{
			// The subclass must supply Columns, and any failure while reloading clears the table
			// instead of propagating.
			if (this.Columns == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.TableColumnsNotImplemented);
			}
			try
			{
				base.Reload();
			}
			catch
			{
				this.Clear();
			}
		}
		public override string FilePath
		{
			get
			{
				return base.BasePath + RecordTable.prefix;
			}
		}
		public override StorageKind Kind
		{
			get
			{
				return StorageKind.Table;
			}
		}
		public override int RowCount
		{
			get
			{
				// With an offset index, its count is the row count. The setter changes only the
				// base count because AppendOffset advances the index's count itself.
				if (this.offsetIndex != null)
				{
					return this.offsetIndex.RowCount;
				}
				return base.RowCount;
			}
			protected set
			{
				base.RowCount = value;
			}
		}
		PSList<IRecordListener> listeners = new PSList<IRecordListener>();
		public void AddListener(IRecordListener listener)
		{
			try
			{
				this.listeners.EnterLock();
				this.listeners.Add(listener);
			}
			finally
			{
				this.listeners.ExitLock();
			}
		}
		/// <summary>
		/// Listener callbacks run while the listener list lock is held. Append and UpdateRow call
		/// these methods after releasing the table lock.
		/// </summary>
		void NotifyRowAdded(int index, DBRow row)
		{
			try
			{
				this.listeners.EnterLock();
				int count = this.listeners.Count;
				IRecordListener item;
				for (int i = 0; i < count; i++)
				{
					item = this.listeners[i];
					item.RowAdded(index, row);
				}
			}
			finally
			{
				this.listeners.ExitLock();
			}
		}
		void NotifyRowUpdated(int index, DBRow row)
		{
			try
			{
				this.listeners.EnterLock();
				int count = this.listeners.Count;
				IRecordListener item;
				for (int i = 0; i < count; i++)
				{
					item = this.listeners[i];
					item.RowUpdated(index, row);
				}
			}
			finally
			{
				this.listeners.ExitLock();
			}
		}
		void NotifyClosed()
		{
			try
			{
				this.listeners.EnterLock();
				int count = this.listeners.Count;
				IRecordListener item;
				for (int i = 0; i < count; i++)
				{
					item = this.listeners[i];
					item.TableClosed();
				}
			}
			finally
			{
				this.listeners.ExitLock();
			}
		}
		void NotifyDisposed()
		{
			try
			{
				this.listeners.EnterLock();
				IRecordListener item;
				for (int i = this.listeners.Count - 1; i >= 0; i--)
				{
					item = this.listeners[i];
					item.TableDisposed();
				}
			}
			finally
			{
				this.listeners.ExitLock();
			}
		}
		public void RemoveListener(IRecordListener listener)
		{
			try
			{
				this.listeners.EnterLock();
				if (this.listeners.Contains(listener))
				{
					this.listeners.Remove(listener);
				}
			}
			finally
			{
				this.listeners.ExitLock();
			}
		}
		public void Append(DBRow row)
		{
			int index;
			try
			{
				this.EnterLock();
				// The row's index is the current count. The row is written at the offset from
				// PrepareAppend and flushed, and that offset joins the index before RowCount
				// advances.
				long offset = this.PrepareAppend();
				index = this.RowCount;
				row.Index = index;
				this.WriteRow(row);
				this.Flush();
				if (this.offsetIndex != null)
				{
					this.offsetIndex.AppendOffset(offset);
				}
				this.RowCount = index + 1;
			}
			finally
			{
				this.ExitLock();
			}
			this.NotifyRowAdded(index, row);
		}
		protected override long GetOffset(int index)
		{
			if (this.offsetIndex != null)
			{
				return this.offsetIndex.ReadOffset(index);
			}
			return base.GetOffset(index);
		}
		protected override void ResetStorage()
		{
			this.ResetStorage(this.Columns);
		}
		/// <summary>
		/// An index out of range returns null instead of throwing. CreateRow reads from the
		/// position that SeekRead set, while the lock is still held.
		/// </summary>
		public DBRow GetRow(int index)
		{
			try
			{
				base.EnterLock();
				if (index < 0 || index >= this.RowCount)
				{
					return null;
				}
				base.SeekRead(index);
				return this.CreateRow();
			}
			finally
			{
				base.ExitLock();
			}
		}
		public void UpdateRow(DBRow row)
		{
			// Writes the row back at the position for row.Index and notifies listeners once the
			// table lock is released.
			int index = row.Index;
			try
			{
				this.EnterLock();
				this.SeekWrite(index);
				this.WriteRow(row);
				this.Flush();
			}
			finally
			{
				this.ExitLock();
			}
			this.NotifyRowUpdated(index, row);
		}
	}
}
