using System;
using App.Interop;
using CydaRo.Data;
using CydaRo.SDK;

namespace A
{
	/// <summary>
	/// A virtual collection of the rows of a record table, read one at a time as they are moved to.
	/// It listens to the table and passes its changes to the virtual M, N, O and P.
	/// </summary>
	public class HE<T> : DisposableObject, IVirtualCollection<T>, IRecordListener
		where T : class
	{
		private RecordTable m_table;
		private int m_nPos = -1;
		private T m_current;

		public HE(RecordTable table)
		{
			m_table = table;
			if (m_table != null)
				m_table.AddListener(this);
		}

		public virtual int Count
		{
			get { return (m_table != null) ? m_table.RowCount : 0; }
		}

		public virtual T Current
		{
			get { return m_current; }
		}

		public virtual T MoveFirst()
		{
			if (Count == 0)
				return Reset();
			return MoveIndex(0);
		}

		public virtual T MoveIndex(int nIndex)
		{
			if (m_table == null || nIndex < 0 || nIndex >= m_table.RowCount)
				throw new CollectionException(CollectionExceptionCode.InvalidIndex_Value);
			m_current = m_table.GetRow(nIndex) as T;
			m_nPos = nIndex;
			return m_current;
		}

		public virtual T MoveLast()
		{
			if (Count == 0)
				return Reset();
			return MoveIndex(Count - 1);
		}

		public virtual T MoveNext()
		{
			if (m_nPos + 1 >= Count)
				return null;
			return MoveIndex(m_nPos + 1);
		}

		public virtual T MovePrevious()
		{
			if (m_nPos <= 0)
				return null;
			return MoveIndex(m_nPos - 1);
		}

		/// <summary>
		/// A row was added to the table.
		/// </summary>
		public virtual void M(int I, DBRow B)
		{
		}

		/// <summary>
		/// A row of the table was updated.
		/// </summary>
		public virtual void N(int I, DBRow B)
		{
			if (I == m_nPos)
				m_current = B as T;
		}

		/// <summary>
		/// The table was closed.
		/// </summary>
		public virtual void O()
		{
			Reset();
		}

		/// <summary>
		/// The table was disposed.
		/// </summary>
		public virtual void P()
		{
			Reset();
			m_table = null;
		}

		void IRecordListener.RowAdded(int index, DBRow row)
		{
			M(index, row);
		}

		void IRecordListener.RowUpdated(int index, DBRow row)
		{
			N(index, row);
		}

		void IRecordListener.TableClosed()
		{
			O();
		}

		void IRecordListener.TableDisposed()
		{
			P();
		}

		protected override bool PerformDisposeOperation()
		{
			bool bDone = base.PerformDisposeOperation();
			if (bDone && m_table != null)
			{
				m_table.RemoveListener(this);
				m_table = null;
				Reset();
			}
			return bDone;
		}

		private T Reset()
		{
			m_nPos = -1;
			m_current = null;
			return null;
		}
	}
}
