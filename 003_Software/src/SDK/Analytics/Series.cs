/*
 * Keeps a Length-sized array of T in which the first Filled slots hold data and the other slots
 * hold the subclass's empty marker. Length resizes the array through Init. The indexer writes
 * straight into the array and leaves Filled to the caller, while reads past Filled return the
 * empty marker, or slot 0 for a constant series. Subclasses supply Compare and EmptyValue for
 * searching, clearing and IsEmpty, and GetAs* conversions that ConvertToType uses to build
 * DoubleSeries, IntSeries or StringSeries copies.
 */
using System;
using System.Diagnostics;

using CydaRo.SDK.Diagnostics;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Classes implementing the ISeries data model must inherit from Series<T>.
	/// </summary>
	public abstract class Series<T> : DisposableObject, ISeries
	{
		//
		// The empty value
		//

		private bool m_bIsConstant = false;
		/// <summary>
		/// Cached EmptyValue, written into every cleared slot and returned for reads past Filled.
		/// </summary>
		private T m_empty;

		public abstract T EmptyValue { get; }

		//
		// Derived series must override Compare().
		//

		public abstract int Compare(T x, T y);

		//
		// Our storage
		//

		private int m_nFilled = 0; // Set to 0 on creation, client must set it.
		private int m_nLength = 0;

		//
		// Last time
		//

		private DateTime m_lastTime = DateTime.MinValue;

		//
		// Underlying storage
		//

		private T[] m_values = null; // Allocated on demand


		//
		// Ctors
		//
		public Series()
		{
			m_lastTime = DateTime.MinValue;
			// EmptyValue is a virtual call made before the subclass constructor body runs, so
			// overrides must not rely on subclass fields.
			m_empty = this.EmptyValue;
		}

		public Series(int nCapacity)
		{
			m_lastTime = DateTime.MinValue;
			m_empty = this.EmptyValue;

			this.Init(nCapacity);
		}

		/// <summary>
		/// Copies nLength items from a series of the same T through the source indexer, so slots
		/// past the source's Filled arrive as its empty marker or constant value. Filled grows to
		/// the last written index but never shrinks. Any other source type throws NotSupported.
		/// </summary>
		public virtual void ConvertFrom(int nDestIndex,
			ISeries source, int nSourceIndex, int nLength, int nDecimalPlaces)
		{
			Series<T> sSource = source as Series<T>;
			if (sSource != null)
			{
				int endIndex = nDestIndex + nLength;
				while (nDestIndex < endIndex)
				{
					this[nDestIndex++] = sSource[nSourceIndex++];
				}
				if (m_nFilled < nDestIndex)
					this.Filled = nDestIndex;
			}
			else
				throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		public ISeries ConvertToType(Type destType, int nDecimalPlaces)
		{
			ISeries dest;

			// Uses the raw count rather than Filled, so a constant series converts one item
			// instead of 9999.
			int nFilled = m_nFilled;

			if (destType == typeof(double))
			{
				DoubleSeries dest1 = new DoubleSeries(nFilled);
				for (int nIndex = 0; nIndex < nFilled; nIndex++)
				{
					dest1[nIndex] = this.GetAsDouble(nIndex);
				}
				dest = dest1;
			}
			else if (destType == typeof(int))
			{
				IntSeries dest1 = new IntSeries(nFilled);
				for (int nIndex = 0; nIndex < nFilled; nIndex++)
				{
					dest1[nIndex] = this.GetAsInt(nIndex);
				}
				dest = dest1;
			}
			else if (destType == typeof(string))
			{
				StringSeries dest1 = new StringSeries(nFilled);
				for (int nIndex = 0; nIndex < nFilled; nIndex++)
				{
					dest1[nIndex] = this.GetAsString(nIndex, nDecimalPlaces);
				}
				dest = dest1;
			}
			else
				throw new PSSDKException(PSSDKExceptionCode.InvalidType);

			// The new series has exactly nFilled slots, so this setter clears nothing and keeps
			// the count; five source items give a five-slot copy with Filled 5.
			dest.Filled = nFilled;

			return dest;
		}

		public virtual double GetAsDouble(int nIndex)
		{
			throw new PSSDKException(PSSDKExceptionCode.InvalidType);
		}

		public virtual bool GetAsDouble(out double dValue, int nIndex)
		{
			dValue = double.NaN;
			return false;
		}

		public virtual int GetAsInt(int nIndex)
		{
			throw new PSSDKException(PSSDKExceptionCode.InvalidType);
		}

		public virtual string GetAsString(int nIndex, int nDecimalPlaces)
		{
			throw new PSSDKException(PSSDKExceptionCode.InvalidType);
		}

		public int FindNearest(T value)
		{
			return this.FindNearest(value, 0, m_nFilled);
		}

		/// <summary>
		/// Returns int.MinValue when the series has no length, nStart is negative, nCount is not
		/// positive, or the range runs past Length. The range must be sorted, either ascending or
		/// descending. The endpoints are swapped so that y0 holds the smaller value, and a value at
		/// or beyond either end returns that end's index.
		/// </summary>
		public int FindNearest(T value, int nStart, int nCount)
		{
			if (m_nLength <= 0 || nStart < 0 || nCount <= 0)
				return int.MinValue;

			int nEnd = nStart + nCount - 1;

			if (nEnd >= m_nLength)
				return int.MinValue;

			int x0 = nStart;
			T y0 = m_values[x0];

			int x1 = nEnd;
			T y1 = m_values[x1];

			bool b = this.Compare(y0, y1) > 0;
			if (b)
			{
				// swap them
				T yt = y0;
				y0 = y1;
				y1 = yt;

				int nt = x0;
				x0 = x1;
				x1 = nt;
			}

			if (this.Compare(y0, value) >= 0)
			{
				// After beginning
				return x0;
			}
			if (this.Compare(value, y1) >= 0)
			{
				// After end
				return x1;
			}

			// Binary search
			int c = x0;
			int nResult = 0;
			// Settles on the index of the largest value not above value, or stops at once on an
			// exact match; with 10,20,30,40,50 and 38, c goes 2, 3, 2 and the result is index 2,
			// holding 30.
			while (x0 != x1)
			{
				c = (x0 + x1) / 2;
				T yc = m_values[c];
				nResult = this.Compare(yc, value);
				if (nResult < 0)
				{
					// Increasing, right part
					if (x0 == c)
						break;
					x0 = c;
					y0 = yc;
				}
				else if (nResult > 0)
				{
					// Increasing, left part
					if (x1 != c)
					{
						x1 = c;
						y1 = yc;
					}
					else
					{
						// Reached for descending data only: once x0 and x1 are adjacent, (x0+x1)/2
						// rounds down to x1, and x0 then holds the value just below the target,
						// e.g. index 2 for 50,40,30,20,10 and 33.
						c = x0;
						break;
					}
				}
				else
					break;
			}

			return c;
		}

		//
		// Base overrides
		//

		public override string LockName
		{
			get
			{
				return "Series<" + typeof(T).Name + ">";
			}
		}

		protected override bool PerformDisposeOperation()
		{
			// Call base first!
			bool bResult = base.PerformDisposeOperation();

			// Clean up
			if (bResult)
			{
				this.Reset();
			}

			return bResult;
		}

		//
		// Properties
		//

		public T Empty
		{
			get
			{
				return m_empty;
			}
		}

		public int Filled
		{
			get
			{
				// A constant series holds exactly one item yet reports 9999; the indexer answers
				// every index past slot 0 with slot 0.
				if (m_bIsConstant)
					return 9999;

				return m_nFilled;
			}
			set
			{
				int nLength = this.Length;

				// Clamps to Length and empties every slot past the new count: with Length 10,
				// Filled = 4 clears slots 4 to 9, while Filled = 15 sets the count to 10.
				if (value < nLength)
				{
					// Automatic clipping behavior
					this.ClearRange(value, nLength-value);
					nLength = value;
				}

				m_nFilled = nLength;

				this.IsConstant = m_bIsConstant;
			}
		}

		public bool IsConstant
		{
			get
			{
				return m_bIsConstant;
			}
			set
			{
				if (value && m_nFilled == 1)
				{
					m_bIsConstant = true;
				}
				else
					m_bIsConstant = false;
			}
		}

		public DateTime LastTime
		{
			get
			{
				if (m_nFilled > 0)
					return m_lastTime;

				return DateTime.MinValue;
			}
			set
			{
				m_lastTime = value;
			}
		}

		public int Length
		{
			get
			{
				return m_nLength;
			}
			set
			{
				if (m_nLength != value)
				{
					this.Init(value);
				}
			}
		}

		public T this[int nIndex]
		{
			get
			{
				if (nIndex < m_nFilled)
					return m_values[nIndex];

				if (m_bIsConstant)
					return m_values[0];

				return m_empty;
			}
			set
			{
				// Writes do not touch Filled, so callers set it afterwards, as Copy does; after
				// Reset or Detach there is no array to write into.
				m_values[nIndex] = value;
			}
		}

		//
		// Methods
		//
		public void ScrollToBack(int nItems)
		{
			//
			// Check whether we have extra space
			if (nItems > m_nLength)
			{
				// An nItems larger than Length is cut to Length, which empties every slot; an
				// unallocated series is left as it is.
				if (m_nLength > 0)
					nItems = m_nLength;
				else
					return;
			}
			// Shifts the filled items up by nItems, working from the top down so that no source
			// slot is overwritten before it is read, then empties the first nItems slots, which
			// still count as filled. With Length 5 holding a,b,c and nItems 2, the slots become
			// empty,empty,a,b,c and Filled is 5.
			int nIndex = m_nLength-nItems;

			// Scroll to back
			int nLoopCount = nIndex;
			if (nLoopCount > m_nFilled)
				nLoopCount = m_nFilled;

			for (int nCount = nLoopCount-1; nCount >= 0; nCount--)
			{
				int nIndex2 = nCount + nItems;
				m_values[nIndex2] = m_values[nCount];
			}
			this.ClearRange(0, nItems);

			// Reset count
			m_nFilled = nLoopCount+nItems;
			this.IsConstant = m_bIsConstant;
		}

		/// <summary>
		/// Drops the first nItems items and shifts the rest down: a..e with nItems 2 leaves c,d,e
		/// and empties slots 3 and 4. When nItems is not below Filled, the count just becomes 0 and
		/// the old values stay in the array.
		/// </summary>
		public void ScrollToFront(int nItems)
		{
			// Check whether space is available
			if (m_nFilled > nItems)
			{
				m_nFilled -= nItems;
				int nIndex = 0;
				for (; nIndex < m_nFilled; nIndex++)
				{
					m_values[nIndex] = m_values[nIndex+nItems];
				}
				this.ClearRange(nIndex, nItems);
			}
			else
				m_nFilled = 0;

			this.IsConstant = m_bIsConstant;
		}

		/// <summary>
		/// Leaves no array, so Length must be set again before any write, Clear or IsEmpty call.
		/// </summary>
		private void Reset()
		{
			m_bIsConstant = false;
			m_nFilled = 0;
			m_nLength = 0;
			m_lastTime = DateTime.MinValue;
			m_values = null;
		}

		public void Clear(int nIndex)
		{
			m_values[nIndex] = m_empty;
		}

		public void ClearAll()
		{
			this.ClearRange(0, this.Length);
		}

		public void ClearRange(int nIndex, int nCount)
		{
			int nCount2 = nIndex+nCount;
			while (nIndex < nCount2)
			{
				m_values[nIndex++] = m_empty;
			}
		}

		public virtual void Copy(int nDestIndex,
			ISeries source, int nSourceIndex, int nLength)
		{
			Series<T> sSource = source as Series<T>;
			if (sSource != null)
			{
				int endIndex = nDestIndex + nLength;
				while (nDestIndex < endIndex)
				{
					this[nDestIndex++] = sSource[nSourceIndex++];
				}
				if (m_nFilled < nDestIndex)
					this.Filled = nDestIndex;
			}
			else
				this.ConvertFrom(nDestIndex, source, nSourceIndex, nLength, 2);
		}

		/// <summary>
		/// Hands the whole Length-sized array to the caller and resets, leaving the series
		/// unallocated; returns null when nothing was allocated.
		/// </summary>
		public T[] Detach()
		{
			T[] values = null;

			if (m_values != null)
			{
				values = m_values;
				this.Reset();
			}

			return values;
		}

		[Conditional("TRACE")]
		public void Dump(string sCaption)
		{
		}

		/// <summary>
		/// Compares the stored slot with the empty marker regardless of Filled, so a cleared slot
		/// inside the filled range also counts as empty.
		/// </summary>
		public bool IsEmpty(int nIndex)
		{
			int nResult = this.Compare(m_values[nIndex], m_empty);
			return (nResult == 0);
		}

		// PRIVATE methods

		private void Init(int nValue)
		{
			if (nValue > 0)
			{
				int nLength = m_nLength;
				if (nLength > nValue)
				{
					// Clear items that will be destroyed
					this.ClearRange(nValue, nLength - nValue);
				}

				// Array.Resize keeps the existing items, and the new slots start as default(T)
				// until the clearing below sets them to the empty marker.
				Array.Resize(ref m_values, nValue);
				m_nLength = nValue;

				//
				// IMPORTANT: We need to clear new space, otherwise Compare() crashes.
				//
				if (nLength < nValue)
				{
					this.ClearRange(nLength, nValue-nLength);
				}

				// Reset our count?
				if (m_nFilled > nValue)
					m_nFilled = nValue;

				this.IsConstant = m_bIsConstant;
			}
			else
			{
				// A length of zero or less releases the array and all state.
				this.Reset();
			}
		}

		public void Sort()
		{
			// Sorts only the filled items, using the default comparer for T rather than Compare;
			// series with fewer than two slots are skipped.
			if (m_nLength > 1)
				Array.Sort(m_values, 0, m_nFilled);
		}
	}
}
