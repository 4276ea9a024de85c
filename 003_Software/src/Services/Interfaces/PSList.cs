namespace CydaRo.SDK
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Threading;
	using CydaRo.SDK.Messages;
	using CydaRo.SDK.Objects;

	/// <summary>
	/// Provides a thread-safe System,Collections.Generic.List.
	/// </summary>
	[Serializable]
	public class PSList<T> : List<T>, IDisposable, ILockObject
	{
		/// <summary>
		/// A bad (invalid) index value.
		/// </summary>
		public const int BadIndex = -1;

		// Variables.
		private bool m_bCopy = false;
		private bool m_bDisposed = false;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public PSList()
		{
		}

		/// <summary>
		/// An overload constructor.
		/// </summary>
		public PSList(bool bCopy)
		{
			m_bCopy = bCopy;
		}

		/// <summary>
		/// An overload constructor.
		/// </summary>
		public PSList(int nCapacity): base(nCapacity)
		{
		}

		/// <summary>
		/// Adds a child.
		/// </summary>
		public void Add(T child)
		{
			try
			{
				EnterLock();
				base.Add(child);
			}
			finally
			{
				ExitLock();
			}
		}

		/// <summary>
		/// Adds a child.
		/// </summary>
		public int Add(T child, out bool bAdded)
		{
			int nIndex;
			try
			{
				EnterLock();
				nIndex = base.IndexOf(child);
				bAdded = (nIndex == BadIndex);
				if (bAdded)
				{
					nIndex = Count;
					base.Add(child);
				}
			}
			finally
			{
				ExitLock();
			}
			return nIndex;
		}

		/// <summary>
		/// Inserts a child before another one.
		/// </summary>
		public void Insert(T child, T next)
		{
			try
			{
				EnterLock();
				if (next != null)
				{
					int nIndex = base.IndexOf(next);
					base.Insert(nIndex, child);
				}
				else
				{
					base.Add(child);
				}
			}
			finally
			{
				ExitLock();
			}
		}

		/// <summary>
		/// Tells whether lock trace is allowed.
		/// </summary>
		 public virtual bool AllowLockTrace
		{
			get
			{
				return (false);
			}
		}

		/// <summary>
		/// Enters the list lock.
		/// </summary>
		public void EnterLock()
		{
			Monitor.Enter(((ICollection)this).SyncRoot);
		}

		/// <summary>
		/// Exits the list lock.
		/// </summary>
		public void ExitLock()
		{
			Monitor.Exit(((ICollection)this).SyncRoot);
		}

		/// <summary>
		/// Gets the data lock name.
		/// </summary>
		public virtual string LockName
		{
			get
			{
				return (global::A.ResourceStringTable.GetString(1375) + typeof(T).Name + global::A.ResourceStringTable.GetString(1110));
			}
		}

		/// <summary>
		/// The destructor.
		/// </summary>
		~PSList()
		{
			DisposeObject(false);
		}

		/// <summary>
		/// Disposes the list objects.
		/// </summary>
		virtual protected bool DisposeObject()
		{
			int nCount = Count;
			if (nCount > 0)
			{
				if (!m_bCopy)
				{
					T t;
					for (int i = (nCount - 1); (i >= 0); i--)
					{
						t = this[i];
						RemoveAt(i);
						if ((t != null) && (t is IDisposable))
						{
							IDisposable oDisposable = t as IDisposable;
							oDisposable.Dispose();
						}
					}
				}
				Capacity = 0;
			}
			return true;
		}

		/// <summary>
		/// Clones the list.
		/// </summary>
		public virtual PSList<T> Clone(bool bSet, bool bTotal)
		{
			PSList<T> oItem = PSReflection.CreateInstance(GetType()) as PSList<T>;
			oItem.m_bCopy = m_bCopy;
			int nCount = Count;
			if (nCount > 0)
			{
				int i = 0;
				try
				{
					EnterLock();
					if (m_bCopy)
					{
						for (; (i < nCount); i++)
						{
							T t = this[i];
							oItem.Add(t);
						}
					}
					else
					{
						for (; (i < nCount); i++)
						{
							T t = this[i];
							if (t != null)
							{
								if (t is ISettableObject)
								{
									ISettableObject oObject = t as ISettableObject;
									t = (T)oObject.Clone(bSet, bTotal);
								}
								else if (t is ICloneable)
								{
									ICloneable oCloneable = t as ICloneable;
									t = (T)oCloneable.Clone();
								}
								else
								{
									throw new PSSDKException(PSSDKExceptionCode.NotSupported);
								}
							}
							oItem.Add(t);
						}
					}
				}
				finally
				{
					ExitLock();
				}
			}
			return oItem;
		}

		/// <summary>
		/// Disposes the object.
		/// </summary>
		public void Dispose()
		{
			DisposeObject(true);
		}

		// Disposes the object.
		private void DisposeObject(bool bDisposing)
		{
			try
			{
				EnterLock();
				if (!m_bDisposed)
				{
					if (DisposeObject())
					{
						m_bDisposed = true;
						if (bDisposing)
						{
							GC.SuppressFinalize(this);
						}
					}
				}
			}
			finally
			{
				ExitLock();
			}
		}

		/// <summary>
		/// Sets the capacity.
		/// </summary>
		public void SetCapacity(int nCapacity)
		{
			try
			{
				EnterLock();
				int nCount = Count;
				if (nCount > nCapacity)
				{
					RemoveRange(nCapacity, (nCount - nCapacity));
				}
				base.Capacity = nCapacity;
			}
			finally
			{
				ExitLock();
			}
		}

		/// <summary>
		/// Sets the capacity.
		/// </summary>
		public void SetCapacity(int nCapacity, T defaultValue)
		{
			try
			{
				EnterLock();
				int nCount = Count;
				if (nCount > nCapacity)
				{
					RemoveRange(nCapacity, (nCount - nCapacity));
				}
				base.Capacity = nCapacity;
				for (; (nCount < nCapacity); nCount++)
				{
					Add(defaultValue);
				}
			}
			finally
			{
				ExitLock();
			}
		}

		/// <summary>
		/// Gets or sets the List capacity.
		/// </summary>
		new public int Capacity
		{
			get
			{
				try
				{
					EnterLock();
					return base.Capacity;
				}
				finally
				{
					ExitLock();
				}
			}
			set
			{
				SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets whether the list has been disposed.
		/// </summary>
		public bool IsDisposed
		{
			get
			{
				EnterLock();
				bool bRet = m_bDisposed;
				ExitLock();
				return bRet;
			}
		}

		/// <summary>
		/// Gets the SyncRoot object.
		/// </summary>
		public object LockObject => (((ICollection)this).SyncRoot);
	}
}
