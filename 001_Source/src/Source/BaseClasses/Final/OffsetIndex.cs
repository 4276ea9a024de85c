/*
 * Stores one 64-bit file offset per row in a file of 8-byte records and reads the offsets back
 * through a 100-entry block cache. ReadOffset loads the aligned block that holds the requested
 * row. AppendOffset writes to the file and extends the cache only when the cached block ends
 * exactly at the old row count and still has room. Closing the file or a failed load empties the
 * cache. Every access runs under the table lock.
 */
using System;
using System.IO;

namespace App.Interop
{
	public sealed class OffsetIndex : FileTableBase
	{
		const int CacheSize = 100;
		public OffsetIndex(){}
		public OffsetIndex(string folder, string name, StorageFlags flags) :
		base(folder, name, flags){}
		public OffsetIndex(string folder, string name) :
		base(folder, name, StorageFlags.Default){}
		static readonly Version version = new Version(1,0,0,0);
		static string indexPrefix = StringPool.ReadString(3009);
		long[] cache;
		int cachedCount;
		int cacheEnd = -1;
		int cacheStart = -1;
		public static string IndexPrefix
		{
			get
			{
				return OffsetIndex.indexPrefix;
			}
			set
			{
				OffsetIndex.indexPrefix = value;
			}
		}
		public override string FilePath
		{
			get
			{
				return base.BasePath + OffsetIndex.indexPrefix;
			}
		}
		public override StorageKind Kind
		{
			get
			{
				return StorageKind.Index;
			}
		}
		public override Version Version
		{
			get
			{
				return OffsetIndex.version;
			}
		}
		public void AppendOffset(long offset)
		{
			try
			{
				base.EnterLock();
				this.PrepareAppend();
				System.IO.BinaryWriter writer = base.Writer;
				writer.Write(offset);
				base.Flush();
				int z = this.RowCount;
				// If rows 200–249 are cached (start 200, end 250, count 50) and RowCount is 250,
				// the new offset goes into cache[50] and end becomes 251.
				if (this.cacheEnd != -1 && this.cacheEnd == z && this.cachedCount < 100)
				{
					int num = this.cacheEnd - this.cacheStart;
					this.cache[num] = offset;
					this.cacheEnd++;
					this.cachedCount++;
				}
				this.RowCount = ++z;
			}
			finally
			{
				base.ExitLock();
			}
		}
		public long ReadOffset(int index)
		{
			long result;
			try
			{
				base.EnterLock();
				int z = this.RowCount;
				if (index < 0 || index >= z)
				{
					throw new DatabaseException(DatabaseError.RowOutOfRange);
				}
				if (this.cache == null || index < this.cacheStart || index >= this.cacheEnd)
				{
					try
					{
						if (this.cache == null)
						{
							this.cache = new long[100];
						}
						// Blocks align to multiples of 100: index 257 with 260 rows loads rows
						// 200–259, so cachedCount is 60.
						this.cacheStart = index - index % 100;
						this.cachedCount = Math.Min(z - this.cacheStart, 100);
						this.cacheEnd = this.cacheStart + this.cachedCount;
						base.SeekRead(this.cacheStart);
						System.IO.BinaryReader reader = base.Reader;
						int num;
						for (int i = 0; i < (num = this.cacheEnd - this.cacheStart); i++)
						{
							this.cache[i] = reader.ReadInt64();
						}
					}
					catch (Exception ex)
					{
						// The cache is dropped so a block that was only partly read is never
						// served.
						this.ClearCache();
						throw ex;
					}
				}
				result = this.cache[index - this.cacheStart];
			}
			finally
			{
				base.ExitLock();
			}
			return result;
		}
		protected override void ResetStorage()
		{
			// Each record is one Int64 as written by BinaryWriter.
			this.RecordSize = 8;
		}
		protected override bool Close()
		{
			bool flag = base.Close();
			if (flag)
			{
				this.ClearCache();
			}
			return flag;
		}
		void ClearCache()
		{
			if (this.cache != null)
			{
				this.cache = null;
			}
			this.cachedCount = 0;
			this.cacheEnd = -1;
			this.cacheStart = -1;
		}
	}
}
