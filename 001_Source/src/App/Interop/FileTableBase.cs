using System;
using System.IO;
using CydaRo.SDK;

namespace App.Interop
{
	/// <summary>
	/// A file of records: a header (kind, version, record size) and the records after it.
	/// Records of a fixed size are found by their index; a table of records of varying size
	/// (RecordSize -1) keeps their offsets in an index of its own and starts empty when opened.
	/// The file is opened on first use.
	/// </summary>
	public abstract class FileTableBase : DisposableObject
	{
		public const int VariableSize = -1;
		private static readonly Version defaultVersion = new Version(1, 0, 0, 0);

		private string folder = string.Empty;
		private string tableName = string.Empty;
		private StorageFlags flags = StorageFlags.Default;
		private int recordSize = VariableSize;
		private int rowCount;
		private long dataStart;
		private FileStream stream;
		private RecordReader reader;
		private RecordWriter writer;

		protected FileTableBase()
		{
		}

		protected FileTableBase(string folder, string name, StorageFlags flags)
		{
			this.folder = folder ?? string.Empty;
			this.tableName = name ?? string.Empty;
			this.flags = flags;
		}

		public string Folder
		{
			get { return this.folder; }
		}

		public string TableName
		{
			get { return this.tableName; }
		}

		public StorageFlags Flags
		{
			get { return this.flags; }
		}

		/// <summary>
		/// The folder and name of the table, without extension.
		/// </summary>
		public string BasePath
		{
			get { return Path.Combine(this.folder, this.tableName); }
		}

		public abstract string FilePath { get; }

		public abstract StorageKind Kind { get; }

		public virtual Version Version
		{
			get { return FileTableBase.defaultVersion; }
		}

		public bool IsOpen
		{
			get { return this.stream != null; }
		}

		public int RecordSize
		{
			get { return this.recordSize; }
			protected set { this.recordSize = value; }
		}

		public virtual int RowCount
		{
			get
			{
				try
				{
					this.EnterLock();
					this.EnsureOpen();
					return this.rowCount;
				}
				finally
				{
					this.ExitLock();
				}
			}
			protected set { this.rowCount = value; }
		}

		protected RecordReader Reader
		{
			get { return this.reader; }
		}

		protected RecordWriter Writer
		{
			get { return this.writer; }
		}

		public virtual void OpenFile()
		{
			try
			{
				this.EnterLock();
				if (this.IsOpen)
				{
					return;
				}
				this.InitializeIndex();
				string path = this.FilePath;
				string directory = Path.GetDirectoryName(path);
				if (!string.IsNullOrEmpty(directory))
				{
					Directory.CreateDirectory(directory);
				}
				FileShare share = ((this.flags & StorageFlags.Shared) != 0) ? FileShare.Read : FileShare.None;
				this.stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, share);
				this.reader = new RecordReader(this.stream);
				this.writer = new RecordWriter(this.stream);
				if (this.recordSize == VariableSize)
				{
					this.stream.SetLength(0);
				}
				if (this.stream.Length == 0)
				{
					this.WriteHeader();
				}
				else
				{
					this.ReadHeader();
				}
				this.dataStart = this.stream.Position;
				this.rowCount = (this.recordSize > 0) ? (int)((this.stream.Length - this.dataStart) / this.recordSize) : 0;
			}
			catch
			{
				this.Close();
				throw;
			}
			finally
			{
				this.ExitLock();
			}
		}

		private void WriteHeader()
		{
			this.writer.Write((int)this.Kind);
			this.writer.Write(this.Version.ToString());
			this.writer.Write(this.recordSize);
			this.writer.Flush();
		}

		private void ReadHeader()
		{
			DatabaseError formatError = (this.Kind == StorageKind.Index) ? DatabaseError.InvalidIndexFormat : DatabaseError.InvalidFileFormat;
			int kind;
			Version version;
			int size;
			try
			{
				kind = this.reader.ReadInt32();
				version = new Version(this.reader.ReadString());
				size = this.reader.ReadInt32();
			}
			catch (Exception ex)
			{
				throw new DatabaseException(formatError, ex);
			}
			if (kind != (int)this.Kind)
			{
				throw new DatabaseException(formatError);
			}
			if (version > this.Version || size != this.recordSize)
			{
				throw new DatabaseException(DatabaseError.InvalidTableFormat);
			}
		}

		private void EnsureOpen()
		{
			if (!this.IsOpen)
			{
				this.OpenFile();
			}
		}

		/// <summary>
		/// Sets up the record layout before the file is opened.
		/// </summary>
		protected virtual void InitializeIndex()
		{
			this.ResetStorage();
		}

		protected abstract void ResetStorage();

		/// <summary>
		/// Sets the record size from the columns: their sizes added, or -1 if one varies.
		/// </summary>
		protected void ResetStorage(DataDescriptor[] columns)
		{
			int size = 0;
			foreach (DataDescriptor column in columns)
			{
				if (column.ComputedSize < 0)
				{
					size = VariableSize;
					break;
				}
				size += column.ComputedSize;
			}
			this.recordSize = size;
		}

		protected virtual long GetOffset(int index)
		{
			if (this.recordSize <= 0)
			{
				throw new DatabaseException(DatabaseError.InvalidTable);
			}
			return this.dataStart + (long)index * this.recordSize;
		}

		protected void SeekRead(int index)
		{
			this.Seek(index);
		}

		protected void SeekWrite(int index)
		{
			this.Seek(index);
		}

		private void Seek(int index)
		{
			this.EnsureOpen();
			if (index < 0 || index >= this.RowCount)
			{
				throw new DatabaseException(DatabaseError.RowOutOfRange);
			}
			this.stream.Position = this.GetOffset(index);
		}

		/// <summary>
		/// Places the file at its end for a new record and returns the record's offset.
		/// </summary>
		protected long PrepareAppend()
		{
			this.EnsureOpen();
			return this.stream.Seek(0, SeekOrigin.End);
		}

		protected void Flush()
		{
			if (this.writer != null)
			{
				this.writer.Flush();
			}
		}

		/// <summary>
		/// Closes the file; returns whether it was open.
		/// </summary>
		protected virtual bool Close()
		{
			return this.CloseFile();
		}

		private bool CloseFile()
		{
			if (this.stream == null)
			{
				return false;
			}
			try
			{
				this.writer.Flush();
			}
			catch
			{
			}
			this.stream.Dispose();
			this.stream = null;
			this.reader = null;
			this.writer = null;
			this.rowCount = 0;
			return true;
		}

		protected virtual void ReleaseResources()
		{
			this.CloseFile();
		}

		/// <summary>
		/// Reopens the file, reading its header anew.
		/// </summary>
		public virtual void Reload()
		{
			try
			{
				this.EnterLock();
				this.ReleaseResources();
				this.OpenFile();
			}
			finally
			{
				this.ExitLock();
			}
		}

		/// <summary>
		/// Removes all records.
		/// </summary>
		public virtual void Clear()
		{
			try
			{
				this.EnterLock();
				this.ReleaseResources();
				BufferedFileReader.DeleteFile(this.FilePath);
				this.OpenFile();
			}
			finally
			{
				this.ExitLock();
			}
		}

		protected override bool PerformDisposeOperation()
		{
			bool result = base.PerformDisposeOperation();
			if (result)
			{
				this.Close();
				this.ReleaseResources();
			}
			return result;
		}
	}
}
