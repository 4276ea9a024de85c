using System;
using System.Collections.Generic;
using App.Interop;
using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.MessageLog;

namespace A
{
	/// <summary>
	/// <b>FilteredObjectCollection</b> inherits <b>HE</b> and defines a virtual collection of typed database objects that only exposes the items allowed by its filter.
	/// </summary>
	public class FilteredObjectCollection<T> : HE<T>
		where T : class
	{
		#region Fields

		private IFilter<T>	m_filter = null;
		private List<int>	m_indexes = null;
		private int			m_iIndexCount = 0;
		private int			m_iIndexPos = -1;
		private IRecordListener	m_app;

		#endregion

		//

		public FilteredObjectCollection(IRecordListener app, RecordTable cm) : base(cm)
		{
			m_app = app;
			Filter = null;
		}

		public FilteredObjectCollection(IRecordListener app, RecordTable cm, IFilter<T> filter) : base(cm)
		{
			m_app = app;
			Filter = filter;
		}

		#region Overrides

		/// <summary>
		/// Gets the number of items contained within the collection. Overrides <see cref="HE{T}.Count"/>.
		/// </summary>
		public override int Count
		{
			get
			{
				if (m_indexes != null)
				{
					return m_indexes.Count;
				}
				else
				{
					return base.Count;
				}
			}
		}

		/// <summary>
		/// Gets the current item in the collection. Overrides <see cref="HE{T}.Current"/>.
		/// </summary>
		public override T Current
		{
			get { return base.Current; }
		}

		/// <summary>
		/// Retrieves the first item in the collection and makes it current. Overrides <see cref="HE{T}.MoveFirst"/>.
		/// </summary>
		public override T MoveFirst()
		{
			return MoveIndex(0);
		}

		/// <summary>
		/// Sets an item at the given index to be the current item
		/// </summary>
		/// <param name="nIndex">index of item to select</param>
		/// <returns>The newly made current item</returns>
		public override T MoveIndex(int nIndex)
		{
			T t;
			if (m_indexes != null)
			{
				if (nIndex >= 0 && nIndex < m_indexes.Count)
				{
					t = base.MoveIndex(m_indexes[nIndex]);
				}
				else
				{
					throw new CollectionException(CollectionExceptionCode.InvalidIndex_Value);
				}
			}
			else
			{
				t = base.MoveIndex(nIndex);
			}
			m_iIndexPos = nIndex;
			return t;
		}

		/// <summary>
		/// Retrieves the last item in the collection and makes it current. Overrides <see cref="HE{T}.MoveLast"/>.
		/// </summary>
		public override T MoveLast()
		{
			return MoveIndex(Count - 1);
		}

		/// <summary>
		/// Retrieves the next item in the collection and makes it current. Overrides <see cref="HE{T}.MoveNext"/>.
		/// </summary>
		public override T MoveNext()
		{
			if (m_iIndexPos == -1)
			{
				throw new CollectionException(CollectionExceptionCode.NoCurrentItem);
			}
			return MoveIndex(m_iIndexPos + 1);
		}

		/// <summary>
		/// Retrieves the previous item in the collection and makes it current. Overrides <see cref="HE{T}.MovePrevious"/>.
		/// </summary>
		public override T MovePrevious()
		{
			if (m_iIndexPos == -1)
			{
				throw new CollectionException(CollectionExceptionCode.NoCurrentItem);
			}
			return MoveIndex(m_iIndexPos - 1);
		}

		/// <summary>
		/// Handles an added row. Overrides <see cref="HE{T}.M"/>.
		/// </summary>
		public override void M(int I, DBRow B)
		{
			base.M(I, B);
			T o = B as T;
			if (o != null)
			{
				if (m_indexes != null && m_filter.IsAllowed(o))
				{
					m_indexes.Add(I);
					m_iIndexCount = I;
				}
			}
			if (m_app != null)
			{
				m_app.RowAdded(I, B);
			}
		}

		/// <summary>
		/// Handles a deleted row. Overrides <see cref="HE{T}.N"/>.
		/// </summary>
		public override void N(int I, DBRow B)
		{
			base.N(I, B);
			if (m_app != null)
			{
				m_app.RowUpdated(I, B);
			}
		}

		/// <summary>
		/// Handles the Reset collection action. Overrides <see cref="HE{T}.O"/>.
		/// </summary>
		public override void O()
		{
			base.O();
			if (m_app != null)
			{
				m_app.TableClosed();
			}
		}

		/// <summary>
		/// Handles the Update collection action. Overrides <see cref="HE{T}.P"/>.
		/// </summary>
		public override void P()
		{
			base.P();
			if (m_app != null)
			{
				m_app.TableDisposed();
			}
		}

		protected override bool PerformDisposeOperation()
		{
			bool dispose = base.PerformDisposeOperation();
			if (dispose)
			{
				Filter = null;
			}
			return dispose;
		}

		#endregion

		//

		#region Properties

		public IFilter<T> Filter
		{
            get { return this.m_filter; }
            set { this.m_filter = value; ApplyFilter(); }
		}

		#endregion

		#region Functions

		private void ApplyFilter()
		{
			bool success = false;
			if (m_filter != null)
			{
				try
				{
					if (m_indexes == null)
					{
						m_indexes = new List<int>();
					}
					else
					{
						m_indexes.Clear();
					}
					m_iIndexCount = base.Count;
					m_iIndexPos = -1;
					for (int nIndex = 0; nIndex < m_iIndexCount; nIndex++)
					{
						T item = base.MoveIndex(nIndex);
						if (m_filter.IsAllowed(item))
						{
							m_indexes.Add(nIndex);
						}
						IDisposable d = item as IDisposable;
						if (d != null)
						{
							d.Dispose();
						}
					}
					if (m_indexes.Count > 0)
					{
						MoveFirst();
					}
					success = true;
				}
// Ignore error and reset filter
// ReSharper disable EmptyGeneralCatchClause
				catch
// ReSharper restore EmptyGeneralCatchClause
				{}
			}

			if (!success)
			{
				if (m_indexes != null)
				{
					m_indexes.Clear();
					m_indexes = null;
				}
				m_iIndexCount = 0;
				m_iIndexPos = -1;
			}
		}
		#endregion
	}

    public class FilteredMessageCollection : FilteredObjectCollection<CydaRo.SDK.MessageLog.IMessage>, IVirtualCollection<CydaRo.SDK.MessageLog.IMessage>, IDisposable
    {
        public FilteredMessageCollection(IRecordListener a, CydaRo.Client.FEZAV.MessageLog b) : base(a, b)
        { }

        public FilteredMessageCollection(IRecordListener a, CydaRo.Client.FEZAV.MessageLog b, CydaRo.SDK.MessageLog.MessageFilter c) : base(a, b, c)
        { }
    }
}
