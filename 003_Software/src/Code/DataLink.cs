/*
 * Holds four parallel families of slots (intervals, providers, symbols and symbol lists), each a
 * value list paired with a same-length list of links that can send the slot to another IDataLink.
 * Every lookup first maps the index -1 to the family's selected default slot. It then follows the
 * slot's link when one is set, falls back to the stored value, and finally asks the base link for
 * its default slot. Two shared static placeholders, Active and Default, may sit in link slots and
 * are swapped at lookup time for the current active link and for this object's base link. Two
 * per-instance flags stop cyclic link chains from recursing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// A slot is used only while its index is below the family's count, so the count setters must
	/// run before values, links or default indices are assigned. Indices out of range are forwarded
	/// to the base link rather than failing.
	/// </summary>
	[Serializable]
	public class DataLink : Link, IDataLink, ISettableObject
	{
		#region Member Variables

		// a link to the parent's default link
		private IDataLink m_baseLink;

		// recursion detection while retrieving a value
		private bool m_bInResolve;

		// recursion detection while resolving an object
		private bool m_bInLinkedTo;

		// the default interval selected
		private int m_nDefaultInterval;

		// the default provider selected
		private int m_nDefaultProvider;

		// the default symbol selected
		private int m_nDefaultSymbol;

		// the default symbol list selected
		private int m_nDefaultSymbolList;

		// a link to the parent object
		private DataLinkOwner m_parent;

		// the interval link list
		private PSList<IDataLink> m_intervalLinks = new PSList<IDataLink>(true);

		// the interval list
		private PSList<Interval> m_intervals = new PSList<Interval>(true);

		// the data provider link list
		private PSList<IDataLink> m_providerLinks = new PSList<IDataLink>(true);

		// the data provider list
		private PSList<IProviderObject> m_providers = new PSList<IProviderObject>(true);

		// the symbol link list
		private PSList<IDataLink> m_symbolLinks = new PSList<IDataLink>(true);

		// the symbol list link list
		private PSList<IDataLink> m_symbolListLinks = new PSList<IDataLink>(true);

		// the symbol list list
		private PSList<ISymbolListObject> m_symbolLists = new PSList<ISymbolListObject>(true);

		// the symbol list
		private PSList<ISymbol> m_symbols = new PSList<ISymbol>(true);

		#endregion Member Variables

		#region Construction\Destruction

		/// <summary>
		/// Leaves the parent null, so DataLinkManager returns null, and FindSymbolLink and the
		/// three registration overrides return null or false until Parent is assigned.
		/// </summary>
		public DataLink()
		{
		}

		/// <summary>
		/// Only the owner is stored; every slot list starts with no entries, so each lookup falls
		/// through to the base link until the counts are set.
		/// </summary>
		public DataLink(DataLinkOwner parent)
		{
			m_parent = parent;
		}

		#endregion Construction\Destruction

		#region Interval

		// static function supporting a read-only 'Active' IDataLink
		public static IDataLink Active
		{
			// Returns the shared placeholder object itself, not its target; a slot that stores
			// this placeholder follows whatever ActiveLink is at lookup time without being
			// rewritten.
			get
			{
				return s_activeLink;
			}
		}

		// static function supporting a read-write 'Active' IDataLink
		public static IDataLink ActiveLink
		{
			get
			{
				return s_activeLink.Link;
			}
			set
			{
				s_activeLink.Link = value;
				// The broadcast carries the placeholder and is sent after the new target is
				// stored, so listeners already see it through ActiveLink.
				PSSDK.BroadcastMessage(MessageCode.UpdateDataLink, new ObjectMessageArgs(s_activeLink));
			}
		}
		/// <summary>
		/// One instance for the whole class; every DataLink compares its link slots against this
		/// same object by reference.
		/// </summary>
		private static ReservedDataLink s_activeLink = new ReservedDataLink(global::A.OM.sActiveLink);

		// read-only property that returns a link to the parent object's default link
		[ReadOnly(true)]
		public IDataLink BaseLink
		{
			// The designer sees this as read-only, but the setter is public; the base link is the
			// last fallback of every getter and the object that the Default placeholder stands
			// for.
			get
			{
				return m_baseLink;
			}
			set
			{
				m_baseLink = value;
			}
		}

		// read-only property that returns a link to the parent object's DataLinkManager
		public DataLinkManager DataLinkManager
		{
			get
			{
				// The manager is reached only through the owner, so with no owner this is null.
				if (m_parent != null)
				{
					return m_parent.DataLinkManager;
				}
				return null;
			}
		}

		// static function supporting a read-only 'Default' IDataLink
		public static IDataLink Default
		{
			get
			{
				return s_defaultLink;
			}
		}
		/// <summary>
		/// The placeholder that slots hold to mean this object's own base link; the lookups in this
		/// class map it to m_baseLink, not to the target set through DefaultLink.
		/// </summary>
		private static ReservedDataLink s_defaultLink = new ReservedDataLink(global::A.OM.sDefaultLink);

		// static property supporting a 'Default' DataLink to use a last resort
		public static int DefaultIndex
		{
			get
			{
				// The -1 sentinel that every index-taking method here replaces with the family's
				// selected default index; since the index setters reset negative values to 0, -1
				// can never become a stored default.
				return -1;
			}
		}

		// an accessor object to the default off-interval selected
		[System.Xml.Serialization.XmlIgnore]
		public Interval DefaultInterval
		{
			get
			{
				// Resolves links, so the value may come from another DataLink or from the base
				// link.
				return GetInterval(m_nDefaultInterval, true);
			}
			set
			{
				// Follows the rules of SetInterval, including dropping the write when the slot is
				// linked to Active and this object is the active link.
				SetInterval(m_nDefaultInterval, value);
			}
		}

		// the default off-interval accessor index
		[DefaultValue(0)]
		public int DefaultIntervalIndex
		{
			get
			{
				return m_nDefaultInterval;
			}
			set
			{
				// Out-of-range values, -1 included, reset to 0 rather than failing: with 4
				// intervals, setting 7 stores 0. The check reads the current IntervalCount, so the
				// count must be set first; with count 0 any value stores 0, and lookups then skip
				// the slot range and use the base link.
				if (value >= 0 && value < IntervalCount)
					m_nDefaultInterval = value;
				else
					m_nDefaultInterval = 0;
			}
		}

		// static property supporting a read-write 'Default' IDataLink
		public static IDataLink DefaultLink
		{
			get
			{
				return s_defaultLink.Link;
			}
			set
			{
				// Unlike the ActiveLink setter, no message is broadcast.
				s_defaultLink.Link = value;
			}
		}

		// an accessor object to the default data provider selected
		[System.Xml.Serialization.XmlIgnore]
		public IProviderObject DefaultProvider
		{
			get
			{
				// Provider lookups always resolve links; there is no flag for reading the stored
				// value alone.
				return GetProvider(m_nDefaultProvider);
			}
			set
			{
				// Replacing the provider may disconnect the old one's plugin, as SetProvider does.
				SetProvider(m_nDefaultProvider, value);
			}
		}

		// the default data provider accessor index
		[DefaultValue(0)]
		public int DefaultProviderIndex
		{
			get
			{
				return m_nDefaultProvider;
			}
			set
			{
				// Same reset to 0 as DefaultIntervalIndex, checked against ProviderCount, which
				// must be set first.
				if (value >= 0 && value < ProviderCount)
					m_nDefaultProvider = value;
				else
					m_nDefaultProvider = 0;
			}
		}

		// an accessor object to the default symbol selected
		[System.Xml.Serialization.XmlIgnore]
		public ISymbol DefaultSymbol
		{
			get
			{
				return GetSymbol(m_nDefaultSymbol, true);
			}
			set
			{
				// Goes to the ISymbol overload of SetSymbol, which gives the symbol a market if it
				// has none.
				SetSymbol(m_nDefaultSymbol, value);
			}
		}

		// the default symbol accessor index
		[DefaultValue(0)]
		public int DefaultSymbolIndex
		{
			get
			{
				return m_nDefaultSymbol;
			}
			set
			{
				if (value >= 0 && value < SymbolCount)
					m_nDefaultSymbol = value;
				else
					m_nDefaultSymbol = 0;
			}
		}

		// an accessor object to the default symbol list selected
		[System.Xml.Serialization.XmlIgnore]
		public ISymbolListObject DefaultSymbolList
		{
			get
			{
				return GetSymbolList(m_nDefaultSymbolList);
			}
			set
			{
				SetSymbolList(m_nDefaultSymbolList, value);
			}
		}

		// the default symbol list accessor index
		[DefaultValue(0)]
		public int DefaultSymbolListIndex
		{
			get
			{
				return m_nDefaultSymbolList;
			}
			set
			{
				if (value >= 0 && value < SymbolListCount)
					m_nDefaultSymbolList = value;
				else
					m_nDefaultSymbolList = 0;
			}
		}

		// the nuiber of intervals supported
		[System.Xml.Serialization.XmlIgnore]
		public int IntervalCount
		{
			get
			{
				return m_intervals.Count;
			}
			set
			{
				// SetCapacity is called on both lists with the same value so the value and link at
				// each index stay paired; new value slots get Interval.Empty and new link slots
				// null, meaning no link. If the count drops from 3 to 2 while the default index is
				// 2, the check below resets it to 0.
				m_intervals.SetCapacity(value, Interval.Empty);
				m_intervalLinks.SetCapacity(value, null);
				if (DefaultIntervalIndex >= IntervalCount)
					DefaultIntervalIndex = 0;
			}
		}

		// an interval's definition
		public Interval GetInterval(int nInterval, bool bResolveLink)
		{
			// The default index is substituted first, so -1 reads the selected default slot rather
			// than going straight to the base link.
			if (nInterval == DataLink.DefaultIndex)
			{
				nInterval = DefaultIntervalIndex;
			}

			// Out-of-range indices skip all slot logic and go to the base link below.
			if (nInterval >= 0 && nInterval < IntervalCount)
			{
				IDataLink dataLink;
				if (bResolveLink)
				{
					// Compared against the static placeholder, so this is true when the slot's
					// link chain reaches Active; only such slots get the resolved value cached.
					if (IsIntervalLinkedTo(nInterval, s_activeLink))
					{
						dataLink = ResolveIntervalLink(nInterval);
						// A null result (no active target, Default with no base link, or a cycle
						// cut by the resolve guard) or this object itself means the slot's own
						// stored value is used below.
						if (dataLink != null && dataLink != this)
						{
							// The end of the resolved chain is asked for its default slot, with
							// links resolved, so the value comes from the first DataLink whose
							// slot holds a value rather than a link.
							Interval iResult = dataLink.GetInterval(DefaultIndex, true);

							// save accessed interval until next recalc.
							if (!iResult.IsEmpty)
							{
								// Caching the last active value means that if the active link
								// later resolves to null or to this object, the slot still returns
								// the most recent active interval; empty results are not cached,
								// so they never wipe the previous one.
								m_intervals[nInterval] = iResult;
							}

							return iResult;
						}
					}
					else
					{
						// Links other than Active are followed without caching, so the slot's
						// stored value stays as it was set.
						dataLink = ResolveIntervalLink(nInterval);
						if (dataLink != null && dataLink != this)
						{
							return dataLink.GetInterval(DataLink.DefaultIndex, true);
						}
					}
				}

				// return the defined interval
				if (!m_intervals[nInterval].IsEmpty)
					return m_intervals[nInterval];
			}

			// use the parent's defined interval
			if (m_baseLink != null)
				return m_baseLink.GetInterval(DefaultIndex, bResolveLink);

			// Reached when the index is out of range or the slot is empty and there is no base
			// link.
			return Interval.Empty;
		}

		// an interval link's definition
		public IDataLink GetIntervalLink(int nInterval)
		{
			if (nInterval == DataLink.DefaultIndex)
			{
				nInterval = DefaultIntervalIndex;
			}

			// Returns the raw link in the slot, placeholders included, without resolving it; null
			// here is what ResolveIntervalLink treats as the slot holding its own value.
			if (nInterval >= 0 && nInterval < IntervalCount)
			{
				return m_intervalLinks[nInterval];
			}

			if (m_baseLink != null)
				return m_baseLink.GetIntervalLink(DefaultIndex);

			return null;
		}

		// determine if the interval is linked to a particular DataLink.
		public bool IsIntervalLinkedTo(int nInterval, IDataLink dataLink)
		{
			bool bLinkedTo = false;

			// m_bInLinkedTo is shared by the four linked-to checks on this instance; a re-entrant
			// call, such as a link chain looping back here, returns false instead of recursing
			// forever.
			if (!m_bInLinkedTo)
			{
				try
				{
					m_bInLinkedTo = true;

					if (nInterval == DataLink.DefaultIndex)
					{
						nInterval = DefaultIntervalIndex;
					}

					if (nInterval >= 0 && nInterval < IntervalCount)
					{
						IDataLink internalLink = m_intervalLinks[nInterval];

						// IsMatchingLink also returns true when the link asked about is this
						// object itself, whatever the slot holds.
						if (IsMatchingLink(internalLink, dataLink))
						{
							bLinkedTo = true;
						}
						else if (internalLink != null)
						{
							// The Active placeholder is swapped for its current target, which is
							// asked about its own default slot; a target equal to this object is
							// not asked again.
							if (internalLink == Active)
							{
								internalLink = ActiveLink;
								if (internalLink != null && internalLink != this)
								{
									bLinkedTo = internalLink.IsIntervalLinkedTo(DataLink.DefaultIndex, dataLink);
								}
							}
							else if (internalLink == Default)
							{
								// The Default placeholder stands for the base link, so the
								// question moves to the base link's default slot.
								if (m_baseLink != null)
								{
									bLinkedTo = m_baseLink.IsIntervalLinkedTo(DataLink.DefaultIndex, dataLink);
								}
							}
							else
							{
								// Any other link, wrapped or not, is asked directly about its
								// default slot.
								bLinkedTo = internalLink.IsIntervalLinkedTo(DataLink.DefaultIndex, dataLink);
							}
						}
					}
				}
				finally
				{
					// Reset in finally so an exception does not leave the guard set and make later
					// checks return false.
					m_bInLinkedTo = false;
				}
			}

			return bLinkedTo;
		}

		// resolve an interval to its actual off-interval values.
		public IDataLink ResolveIntervalLink(int nInterval)
		{
			IDataLink dataLink = null;

			// While a resolve is already running on this instance the result is null. Example: A's
			// slot links to DataLink B and B's slot links back to A; resolving A calls B, B calls
			// A again, that inner call returns null, B and then A return null, and A's getter
			// falls back to its stored value.
			if (!m_bInResolve)
			{
				try
				{
					m_bInResolve = true;

					if (nInterval == DataLink.DefaultIndex)
					{
						nInterval = DefaultIntervalIndex;
					}

					if (nInterval >= 0 && nInterval < IntervalCount)
					{
						dataLink = m_intervalLinks[nInterval];
						if (dataLink != null)
						{
							if (dataLink == Active)
							{
								dataLink = ActiveLink;
							}
							else if (dataLink == Default)
							{
								// Default maps to this instance's base link, which may be null; a
								// null result is returned as it is.
								dataLink = m_baseLink;
							}

							if (dataLink != null && dataLink != this)
							{
								if (dataLink is WrappedDataLink)
								{
									// A wrapper is replaced by the link it wraps before checking
									// whether it is a DataLink to follow further.
									dataLink = ((WrappedDataLink)dataLink).Link;
								}

								DataLink internalLink = dataLink as DataLink;
								if (internalLink != null && internalLink != this)
								{
									// Following into another DataLink's default slot walks the
									// chain to the object that actually holds a value; a target
									// that is not a DataLink is returned where it was reached.
									dataLink = internalLink.ResolveIntervalLink(DefaultIndex);
								}
							}
						}
						else
						{
							// An unlinked slot resolves to this object, which the getters treat as
							// reading the stored value.
							dataLink = this;
						}
					}
					else
					{
						// Out of range returns the base link itself without resolving any of its
						// slots.
						dataLink = m_baseLink;
					}
				}
				finally
				{
					m_bInResolve = false;
				}
			}

			return dataLink;
		}

		// set an interval's definition
		public void SetInterval(int nInterval, Interval interval)
		{
			if (nInterval == DataLink.DefaultIndex)
			{
				nInterval = DefaultIntervalIndex;
			}

			if (nInterval >= 0 && nInterval < IntervalCount)
			{
				// When the slot's link chain reaches Active and this object is itself the active
				// link, the write is dropped. Otherwise the value is stored even if the slot is
				// linked elsewhere, and getters that resolve links keep returning the linked
				// value.
				if (IsIntervalLinkedTo(nInterval, Active))
				{
					if (ActiveLink == this)
					{
						return;
					}
				}

				m_intervals[nInterval] = interval;
			}
			else if (m_baseLink != null)
			{
				// Out-of-range writes go to the base link's default slot; with no base link they
				// are ignored.
				m_baseLink.SetInterval(DefaultIndex, interval);
			}
		}

		// set an interval link's definition
		public void SetIntervalLink(int nInterval, IDataLink dataLink)
		{
			if (nInterval == DataLink.DefaultIndex)
			{
				nInterval = DefaultIntervalIndex;
			}

			if (nInterval >= 0 && nInterval < IntervalCount)
			{
				// Placeholders are stored as they are, so assigning DataLink.Active makes the slot
				// follow whatever ActiveLink is at lookup time.
				if (m_intervalLinks[nInterval] != dataLink)
					m_intervalLinks[nInterval] = dataLink;
			}
			else if (m_baseLink != null)
			{
				m_baseLink.SetIntervalLink(DefaultIndex, dataLink);
			}
		}
		#endregion Interval

		#region Provider

		// a provider's definition
		public IProviderObject GetProvider(int nProvider)
		{
			if (nProvider == DataLink.DefaultIndex)
			{
				nProvider = DefaultProviderIndex;
			}

			if (nProvider >= 0 && nProvider < ProviderCount)
			{
				IDataLink dataLink;
				// Same flow as GetInterval, except that links are always resolved and null counts
				// as no value, so a slot left null falls back to the base link.
				if (IsProviderLinkedTo(nProvider, s_activeLink))
				{
					dataLink = ResolveProviderLink(nProvider);
					if (dataLink != null && dataLink != this)
					{
						IProviderObject iResult = dataLink.GetProvider(DataLink.DefaultIndex);

						// save accessed provider until next recalc.
						if (iResult != null)
						{
							// Writes the list directly, so caching a provider never goes through
							// the plugin disconnect in SetProvider.
							m_providers[nProvider] = iResult;
						}

						return iResult;
					}
				}
				else
				{
					dataLink = ResolveProviderLink(nProvider);
					if (dataLink != null && dataLink != this)
					{
						return dataLink.GetProvider(DataLink.DefaultIndex);
					}
				}

				// return the defined provider
				if (m_providers[nProvider] != null)
					return m_providers[nProvider];
			}

			// use the parent's defined provider
			if (m_baseLink != null)
				return m_baseLink.GetProvider(DefaultIndex);

			return null;
		}

		// a provider link's definition
		public IDataLink GetProviderLink(int nProvider)
		{
			if (nProvider == DataLink.DefaultIndex)
			{
				nProvider = DefaultProviderIndex;
			}

			if (nProvider >= 0 && nProvider < ProviderCount)
			{
				return m_providerLinks[nProvider];
			}

			if (m_baseLink != null)
				return m_baseLink.GetProviderLink(DefaultIndex);

			return null;
		}

		// determine if the data provider is linked to a particular DataLink.
		public bool IsProviderLinkedTo(int nProvider, IDataLink dataLink)
		{
			bool bLinkedTo = false;

			// Shares m_bInLinkedTo with the interval, symbol and symbol list checks, so it returns
			// false if any of them is running on this instance.
			if (!m_bInLinkedTo)
			{
				try
				{
					m_bInLinkedTo = true;

					if (nProvider == DataLink.DefaultIndex)
					{
						nProvider = DefaultProviderIndex;
					}

					if (nProvider >= 0 && nProvider < ProviderCount)
					{
						IDataLink internalLink = m_providerLinks[nProvider];

						if (IsMatchingLink(internalLink, dataLink))
						{
							bLinkedTo = true;
						}
						else if (internalLink != null)
						{
							if (internalLink == Active)
							{
								internalLink = ActiveLink;
								if (internalLink != null && internalLink != this)
								{
									bLinkedTo = internalLink.IsProviderLinkedTo(DefaultIndex, dataLink);
								}
							}
							else if (internalLink == Default)
							{
								if (m_baseLink != null)
								{
									bLinkedTo = m_baseLink.IsProviderLinkedTo(DefaultIndex, dataLink);
								}
							}
							else
							{
								bLinkedTo = internalLink.IsProviderLinkedTo(DefaultIndex, dataLink);
							}
						}
					}
				}
				finally
				{
					m_bInLinkedTo = false;
				}
			}

			return bLinkedTo;
		}

		// resolve an internal or wrapped DataLink
		public IDataLink ResolveProviderLink(int nProvider)
		{
			IDataLink dataLink = null;

			// Same walk as ResolveIntervalLink: null for a re-entrant call, this for an unlinked
			// slot, the base link for an out-of-range index, otherwise the end of the chain of
			// placeholders, wrappers and DataLinks.
			if (!m_bInResolve)
			{
				try
				{
					m_bInResolve = true;

					if (nProvider == DataLink.DefaultIndex)
					{
						nProvider = DefaultProviderIndex;
					}

					if (nProvider >= 0 && nProvider < ProviderCount)
					{
						dataLink = m_providerLinks[nProvider];
						if (dataLink != null)
						{
							if (dataLink == Active)
							{
								dataLink = ActiveLink;
							}
							else if (dataLink == Default)
							{
								dataLink = m_baseLink;
							}

							if (dataLink != null && dataLink != this)
							{
								if (dataLink is WrappedDataLink)
								{
									dataLink = ((WrappedDataLink)dataLink).Link;
								}

								DataLink internalLink = dataLink as DataLink;
								if (internalLink != null && internalLink != this)
								{
									dataLink = internalLink.ResolveProviderLink(DefaultIndex);
								}
							}
						}
						else
						{
							dataLink = this;
						}
					}
					else
					{
						dataLink = m_baseLink;
					}
				}
				finally
				{
					m_bInResolve = false;
				}
			}

			return dataLink;
		}

		// set an provider's definition
		public void SetProvider(int nProvider, IProviderObject providerObject)
		{
			if (nProvider == DataLink.DefaultIndex)
			{
				nProvider = DefaultProviderIndex;
			}

			if (nProvider >= 0 && nProvider < ProviderCount)
			{
				if (IsProviderLinkedTo(nProvider, Active))
				{
					if (ActiveLink == this)
					{
						return;
					}
				}

				IProviderObject oldProvider = m_providers[nProvider];
				// Assigning the provider already in the slot does nothing, so a provider that
				// stays in place is never disconnected.
				if (oldProvider != providerObject)
				{
					m_providers[nProvider] = providerObject;

					// dump any providers no longer in use
					if (oldProvider != null && !PSSDK.IsObjectUsed(oldProvider, true))
					{
						// Reached only when PSSDK.IsObjectUsed reports the old provider unused;
						// the new provider is already stored by then, so this slot no longer holds
						// the old one during the check.
						Plugins.IProviderPlugin providerPlugin = oldProvider.Provider;
						if (providerPlugin != null)
							providerPlugin.Disconnect();
					}
				}
			}
			else if (m_baseLink != null)
			{
				m_baseLink.SetProvider(DefaultIndex, providerObject);
			}
		}

		// set a provider link's definition
		public void SetProviderLink(int nProvider, IDataLink dataLink)
		{
			if (nProvider == DataLink.DefaultIndex)
			{
				nProvider = DefaultProviderIndex;
			}

			if (nProvider >= 0 && nProvider < ProviderCount)
			{
				if (m_providerLinks[nProvider] != dataLink)
					m_providerLinks[nProvider] = dataLink;
			}
			else if (m_baseLink != null)
			{
				m_baseLink.SetProviderLink(DefaultIndex, dataLink);
			}
		}

		// the number of providers supported
		[System.Xml.Serialization.XmlIgnore]
		public int ProviderCount
		{
			get
			{
				return m_providers.Count;
			}
			set
			{
				// Same paired resizing and default-index reset as IntervalCount, with null filling
				// new provider and link slots.
				m_providers.SetCapacity(value, null);
				m_providerLinks.SetCapacity(value, null);
				if (DefaultProviderIndex >= ProviderCount)
					DefaultProviderIndex = 0;
			}
		}
		#endregion Provider

		#region Symbol

		// an symbol's symbol list definition
		public ISymbol GetSymbol(int nSymbol, bool bResolveLink)
		{
			if (nSymbol == DataLink.DefaultIndex)
			{
				nSymbol = DefaultSymbolIndex;
			}

			// Same flow as GetInterval with null in place of Interval.Empty: a null result from an
			// Active chain is returned but not cached, and a null stored symbol falls back to the
			// base link.
			if (nSymbol >= 0 && nSymbol < SymbolCount)
			{
				IDataLink dataLink;
				if (bResolveLink)
				{
					if (IsSymbolLinkedTo(nSymbol, s_activeLink))
					{
						dataLink = ResolveSymbolLink(nSymbol);
						if (dataLink != null && dataLink != this)
						{
							ISymbol symbol = dataLink.GetSymbol(DefaultIndex, true);

							// save accessed symbol until next recalc.
							if (symbol != null)
							{
								m_symbols[nSymbol] = symbol;
							}

							return symbol;
						}
					}
					else
					{
						dataLink = ResolveSymbolLink(nSymbol);
						if (dataLink != null && dataLink != this)
						{
							return dataLink.GetSymbol(DefaultIndex, true);
						}
					}
				}

				// return the symbol
				if (m_symbols[nSymbol] != null)
					return m_symbols[nSymbol];
			}

			// use the parent's symbol as a last resort
			if (m_baseLink != null)
				return m_baseLink.GetSymbol(DefaultIndex, bResolveLink);

			return null;
		}

		// an symbol's ticker
		public string GetSymbolName(int nSymbol)
		{
			// return the link name
			IDataLink symbolLink = GetSymbolLink(nSymbol);
			// The raw slot link wins over the symbol, so a linked slot shows the link object's
			// Name, for a placeholder its own Name, rather than a ticker. Since GetSymbolLink
			// forwards out-of-range indices, a base link's slot link can supply the name.
			if (symbolLink != null)
				return symbolLink.Name;

			// return the ticker symbol
			ISymbol symbol = GetSymbol(nSymbol, true);
			if (symbol != null)
				return symbol.Ticker;

			// Empty when neither a link nor a symbol is found.
			return string.Empty;
		}

		// an symbol link's definition
		public IDataLink GetSymbolLink(int nSymbol)
		{
			if (nSymbol == DataLink.DefaultIndex)
			{
				nSymbol = DefaultSymbolIndex;
			}

			if (nSymbol >= 0 && nSymbol < SymbolCount)
			{
				return m_symbolLinks[nSymbol];
			}

			if (m_baseLink != null)
				return m_baseLink.GetSymbolLink(DefaultIndex);

			return null;
		}

		// determine if the symbol is linked to a particular DataLink.
		public bool IsSymbolLinkedTo(int nSymbol, IDataLink dataLink)
		{
			bool bLinkedTo = false;

			if (!m_bInLinkedTo)
			{
				try
				{
					m_bInLinkedTo = true;

					if (nSymbol == DataLink.DefaultIndex)
					{
						nSymbol = DefaultSymbolIndex;
					}

					if (nSymbol >= 0 && nSymbol < SymbolCount)
					{
						IDataLink internalLink = m_symbolLinks[nSymbol];

						if (IsMatchingLink(internalLink, dataLink))
						{
							bLinkedTo = true;
						}
						else if (internalLink != null)
						{
							if (internalLink == Active)
							{
								internalLink = ActiveLink;
								if (internalLink != null && internalLink != this)
								{
									bLinkedTo = internalLink.IsSymbolLinkedTo(DefaultIndex, dataLink);
								}
							}
							else if (internalLink == Default)
							{
								if (m_baseLink != null)
								{
									bLinkedTo = m_baseLink.IsSymbolLinkedTo(DefaultIndex, dataLink);
								}
							}
							else
							{
								bLinkedTo = internalLink.IsSymbolLinkedTo(DefaultIndex, dataLink);
							}
						}
					}
				}
				finally
				{
					m_bInLinkedTo = false;
				}
			}

			return bLinkedTo;
		}

		// resolve an internal or wrapped DataLink
		public IDataLink ResolveSymbolLink(int nSymbol)
		{
			IDataLink dataLink = null;

			if (!m_bInResolve)
			{
				try
				{
					m_bInResolve = true;

					if (nSymbol == DataLink.DefaultIndex)
					{
						nSymbol = DefaultSymbolIndex;
					}

					if (nSymbol >= 0 && nSymbol < SymbolCount)
					{
						dataLink = m_symbolLinks[nSymbol];
						if (dataLink != null)
						{
							if (dataLink == Active)
							{
								dataLink = ActiveLink;
							}
							else if (dataLink == Default)
							{
								dataLink = m_baseLink;
							}

							if (dataLink != null && dataLink != this)
							{
								if (dataLink is WrappedDataLink)
								{
									dataLink = ((WrappedDataLink)dataLink).Link;
								}

								DataLink internalLink = dataLink as DataLink;
								if (internalLink != null && internalLink != this)
								{
									dataLink = internalLink.ResolveSymbolLink(DefaultIndex);
								}
							}
						}
						else
						{
							dataLink = this;
						}
					}
					else
					{
						dataLink = m_baseLink;
					}
				}
				finally
				{
					m_bInResolve = false;
				}
			}

			return dataLink;
		}

		// set an symbol's definition
		public void SetSymbol(int nSymbol, string sSymbol)
		{
			if (nSymbol == DataLink.DefaultIndex)
			{
				nSymbol = DefaultSymbolIndex;
			}

			if (nSymbol >= 0 && nSymbol < SymbolCount)
			{
				if (IsSymbolLinkedTo(nSymbol, Active))
				{
					if (ActiveLink == this)
						return;
				}

				// A null or empty ticker stores null, so later reads fall back to the base link;
				// otherwise the symbol comes from the symbol manager with a market assigned.
				ISymbol symbol = FindSymbol(sSymbol);
				m_symbols[nSymbol] = symbol;
			}
			else if (m_baseLink != null)
			{
				m_baseLink.SetSymbol(DefaultIndex, sSymbol);
			}
		}

		// set an symbol's definition
		public void SetSymbol(int nSymbol, ISymbol symbol)
		{
			if (nSymbol == DataLink.DefaultIndex)
			{
				nSymbol = DefaultSymbolIndex;
			}

			if (nSymbol >= 0 && nSymbol < SymbolCount)
			{
				if (IsSymbolLinkedTo(nSymbol, Active))
				{
					if (ActiveLink == this)
						return;
				}

				// A symbol without a market gets one before it is stored.
				FixSymbolMarket(symbol);
				m_symbols[nSymbol] = symbol;
			}
			else if (m_baseLink != null)
			{
				m_baseLink.SetSymbol(DefaultIndex, symbol);
			}
		}

		// set an symbol link's definition
		public void SetSymbolLink(int nSymbol, IDataLink dataLink)
		{
			if (nSymbol == DataLink.DefaultIndex)
			{
				nSymbol = DefaultSymbolIndex;
			}

			if (nSymbol >= 0 && nSymbol < SymbolCount)
			{
				if (m_symbolLinks[nSymbol] != dataLink)
					m_symbolLinks[nSymbol] = dataLink;
			}
			else if (m_baseLink != null)
			{
				m_baseLink.SetSymbolLink(DefaultIndex, dataLink);
			}
		}

		// the number of symbols supported
		[System.Xml.Serialization.XmlIgnore]
		public int SymbolCount
		{
			get
			{
				return m_symbols.Count;
			}
			set
			{
				m_symbols.SetCapacity(value, null);
				m_symbolLinks.SetCapacity(value, null);
				if (DefaultSymbolIndex >= SymbolCount)
					DefaultSymbolIndex = 0;
			}
		}
		#endregion Symbol

		#region Symbol List

		// an interval's SymbolList definition
		public ISymbolListObject GetSymbolList(int nSymbolList)
		{
			if (nSymbolList == DataLink.DefaultIndex)
			{
				nSymbolList = DefaultSymbolListIndex;
			}

			// Same flow as GetProvider: links are always resolved, and a null list falls back to
			// the base link.
			if (nSymbolList >= 0 && nSymbolList < SymbolListCount)
			{
				IDataLink dataLink;
				if (IsSymbolListLinkedTo(nSymbolList, s_activeLink))
				{
					dataLink = ResolveSymbolListLink(nSymbolList);
					if (dataLink != null && dataLink != this)
					{
						ISymbolListObject iResult = dataLink.GetSymbolList(DataLink.DefaultIndex);

						// save accessed symbol list until next recalc.
						if (iResult != null)
						{
							m_symbolLists[nSymbolList] = iResult;
						}

						return iResult;
					}
				}
				else
				{
					dataLink = ResolveSymbolListLink(nSymbolList);
					if (dataLink != null && dataLink != this)
					{
						return dataLink.GetSymbolList(DataLink.DefaultIndex);
					}
				}

				// return the defined symbol list
				if (m_symbolLists[nSymbolList] != null)
					return m_symbolLists[nSymbolList];
			}

			// use the parent's defined symbol list
			if (m_baseLink != null)
				return m_baseLink.GetSymbolList(DefaultIndex);

			return null;
		}

		// an interval link's SymbolList definition
		public IDataLink GetSymbolListLink(int nSymbolList)
		{
			if (nSymbolList == DataLink.DefaultIndex)
			{
				nSymbolList = DefaultSymbolListIndex;
			}

			if (nSymbolList >= 0 && nSymbolList < SymbolListCount)
			{
				return m_symbolListLinks[nSymbolList];
			}

			if (m_baseLink != null)
				return m_baseLink.GetSymbolListLink(DefaultIndex);

			return null;
		}

		// determine if the SymbolList is linked to a particular DataLink.
		public bool IsSymbolListLinkedTo(int nSymbolList, IDataLink dataLink)
		{
			bool bLinkedTo = false;

			if (!m_bInLinkedTo)
			{
				try
				{
					m_bInLinkedTo = true;

					if (nSymbolList == DataLink.DefaultIndex)
					{
						nSymbolList = DefaultSymbolListIndex;
					}

					if (nSymbolList >= 0 && nSymbolList < SymbolListCount)
					{
						IDataLink internalLink = m_symbolListLinks[nSymbolList];

						if (IsMatchingLink(internalLink, dataLink))
						{
							bLinkedTo = true;
						}
						else if (internalLink != null)
						{
							if (internalLink == Active)
							{
								internalLink = ActiveLink;
								if (internalLink != null && internalLink != this)
								{
									bLinkedTo = internalLink.IsSymbolListLinkedTo(DefaultIndex, dataLink);
								}
							}
							else if (internalLink == Default)
							{
								if (m_baseLink != null)
								{
									bLinkedTo = m_baseLink.IsSymbolListLinkedTo(DefaultIndex, dataLink);
								}
							}
							else
							{
								bLinkedTo = internalLink.IsSymbolListLinkedTo(DefaultIndex, dataLink);
							}
						}
					}
				}
				finally
				{
					m_bInLinkedTo = false;
				}
			}

			return bLinkedTo;
		}

		// resolve an internal or wrapped DataLink
		public IDataLink ResolveSymbolListLink(int nSymbolList)
		{
			IDataLink dataLink = null;

			if (!m_bInResolve)
			{
				try
				{
					m_bInResolve = true;

					if (nSymbolList == DataLink.DefaultIndex)
					{
						nSymbolList = DefaultSymbolListIndex;
					}

					if (nSymbolList >= 0 && nSymbolList < SymbolListCount)
					{
						dataLink = m_symbolListLinks[nSymbolList];
						if (dataLink != null)
						{
							if (dataLink == Active)
							{
								dataLink = ActiveLink;
							}
							else if (dataLink == Default)
							{
								dataLink = m_baseLink;
							}

							if (dataLink != null && dataLink != this)
							{
								if (dataLink is WrappedDataLink)
								{
									dataLink = ((WrappedDataLink)dataLink).Link;
								}

								DataLink internalLink = dataLink as DataLink;
								if (internalLink != null && internalLink != this)
								{
									dataLink = internalLink.ResolveSymbolListLink(DefaultIndex);
								}
							}
						}
						else
						{
							dataLink = this;
						}
					}
					else
					{
						dataLink = m_baseLink;
					}
				}
				finally
				{
					m_bInResolve = false;
				}
			}

			return dataLink;
		}

		// set an interval's SymbolList definition
		public void SetSymbolList(int nSymbolList, ISymbolListObject symbolList)
		{
			if (nSymbolList == DataLink.DefaultIndex)
			{
				nSymbolList = DefaultSymbolListIndex;
			}

			if (nSymbolList >= 0 && nSymbolList < SymbolListCount)
			{
				if (IsSymbolListLinkedTo(nSymbolList, Active))
				{
					if (ActiveLink == this)
					{
						return;
					}
				}

				m_symbolLists[nSymbolList] = symbolList;
			}
			else if (m_baseLink != null)
			{
				m_baseLink.SetSymbolList(DefaultIndex, symbolList);
			}
		}

		// set an SymbolList link's definition
		public void SetSymbolListLink(int nSymbolList, IDataLink dataLink)
		{
			if (nSymbolList == DataLink.DefaultIndex)
			{
				nSymbolList = DefaultSymbolListIndex;
			}

			if (nSymbolList >= 0 && nSymbolList < SymbolListCount)
			{
				if (m_symbolListLinks[nSymbolList] != dataLink)
					m_symbolListLinks[nSymbolList] = dataLink;
			}
			else if (m_baseLink != null)
			{
				m_baseLink.SetSymbolListLink(DefaultIndex, dataLink);
			}
		}

		// the SymbolList list
		[System.Xml.Serialization.XmlIgnore]
		public int SymbolListCount
		{
			get
			{
				return m_symbolLists.Count;
			}
			set
			{
				m_symbolLists.SetCapacity(value, null);
				m_symbolListLinks.SetCapacity(value, null);
				if (DefaultSymbolListIndex >= SymbolListCount)
					DefaultSymbolListIndex = 0;
			}
		}
		#endregion Symbol List

		#region Utility

		// common comparison for symbol, symbol list, interval, and provider links
		public bool IsMatchingLink(IDataLink internalLink, IDataLink externalLink)
		{
			// Reference equality also matches two nulls, so an unlinked slot matches a null query;
			// IsLinkedTo filters out null queries before reaching the checks.
			if (externalLink == internalLink)
				return true;

			if (internalLink != null)
			{
				// A slot holding Active matches the current active target, and a slot holding
				// Default matches this object's base link.
				if (internalLink == Active && ActiveLink == externalLink)
				{
					return true;
				}
				else if (internalLink == Default)
				{
					if (m_baseLink != null && externalLink == m_baseLink)
					{
						return true;
					}
				}
			}

			// Any slot matches a query about this object itself, whatever it holds.
			if (externalLink == this)
				return true;

			return false;
		}

		public ISymbol FindSymbol(string sTicker)
		{
			if (!String.IsNullOrEmpty(sTicker))
			{
				// find the symbol
				ISymbolManager manager = PSSDK.SymbolManager;
				// The manager's result goes through FixSymbolMarket, which skips null, and is
				// returned unchanged.
				ISymbol symbol = manager.FindSymbol(sTicker);

				// ensure a market for the symbol
				FixSymbolMarket(symbol);
				
				return symbol;
			}
			return null;
		}

		public IDataLink FindSymbolLink(string sName)
		{
			if (!String.IsNullOrEmpty(sName))
			{
				// Names are looked up only through the owner's manager; with no parent, or a null
				// or empty name, the result is null.
				DataLinkManager manager = this.DataLinkManager;
				if (manager != null)
					return manager.Find(sName);
			}
			return null;
		}

		public void FixSymbolMarket(ISymbol symbol)
		{
			// Only symbols without a market are touched; one that already has a market is left
			// alone.
			if (symbol != null && symbol.MarketObject == null)
			{
				// find the default market
				IMarketObject marketObject = null;

				// Reads the default symbol list with links resolved, so the market may come from a
				// linked or base symbol list.
				ISymbolListObject symbolList = GetSymbolList(DefaultIndex);
				if (symbolList != null)
				{
					marketObject = symbolList.DefaultMarket;
				}

				// Falls back to the object library's default market; when that is missing as well,
				// CheckSymbol receives a null market.
				if (marketObject == null && PSSDK.ObjectLibrary != null)
				{
					IObjectLibrary objectLibrary = PSSDK.ObjectLibrary;
					marketObject = objectLibrary.GetDefaultObject(CydaRo.SDK.Objects.ObjectType.Market, TypeStyles.Full) as IMarketObject;
				}

				// assign the market to the symbol
				ISymbolManager manager = PSSDK.SymbolManager;
				manager.CheckSymbol(symbol, marketObject);
			}
		}

		#endregion Utility

		// a link to the parent's link for re-evaluation updates
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.Xml.Serialization.XmlIgnore]
		[Browsable(false)]
		internal DataLinkOwner Parent
		{
			// Hidden from the designer and ignored by the XML serializer, so the owner is neither
			// written nor restored there and must be set here, in the constructor or through Copy.
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		#region IDataLinkOwner Members

		// register this DataLink with the manager
		protected override bool UnlinkRelated()
		{
			// Each of these three overrides returns true only when the owner's manager exists and
			// has been handed this DataLink; with no parent they do nothing and return false.
			DataLinkManager manager = this.DataLinkManager;
			if (manager != null)
			{
				manager.CheckDataLink(this);
				return true;
			}
			return false;
		}

		// register this DataLink with the manager under its new name
		protected override bool ReplaceRelated(string sOldName)
		{
			DataLinkManager manager = this.DataLinkManager;
			if (manager != null)
			{
				manager.CheckDataLink(this, sOldName);
				return true;
			}
			return false;
		}

		// check the wrapping of this DataLink with the manager
		protected override bool SwapRelated()
		{
			DataLinkManager manager = this.DataLinkManager;
			if (manager != null)
			{
				manager.CheckWrapping(this);
				return true;
			}
			return false;
		}

		#endregion IDataLinkOwner Members

		#region ISettableObject Members

		//! Clears the stored settings
		public override void Clear()
		{
			// Adds nothing to the base clear; this override does not reset the private slot lists,
			// default indices, base link or parent.
			base.Clear();
		}

		/// <summary>
		/// Copies the settings from one object to another
		/// </summary>
		/// <param name="o"><see cref="object"/> to copy</param>
		/// <param name="bSet"><c>true</c> for copying the settings and <c>false</c> for copying default settings</param>
		/// <param name="bTotal">Copy total - links and all</param>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			// The source must be a DataLink, because its fields are read right after this cast.
			DataLink dataLink = o as DataLink;
			// The source's owner is adopted only when this object has none, and before base.Copy
			// runs.
			if (m_parent == null)
			{
				Parent = dataLink.m_parent;
			}

			base.Copy(o, bSet, bTotal);

			m_baseLink = dataLink.m_baseLink;
			// Default indices are copied straight into the fields, bypassing the setters' range
			// reset; when bTotal is false the lists are not copied, so an index may lie outside
			// this object's counts, and getters then use the base link.
			m_nDefaultProvider = dataLink.m_nDefaultProvider;
			m_nDefaultInterval = dataLink.m_nDefaultInterval;
			m_nDefaultSymbol = dataLink.m_nDefaultSymbol;
			m_nDefaultSymbolList = dataLink.m_nDefaultSymbolList;

			if (bTotal)
			{
				// With bTotal every slot and link list is replaced by a clone of the source's, so
				// the counts follow the source; bSet is passed to each Clone.
				m_providerLinks = dataLink.m_providerLinks.Clone(bSet, true);
				m_providers = dataLink.m_providers.Clone(bSet, true);
				m_intervalLinks = dataLink.m_intervalLinks.Clone(bSet, true);
				m_intervals = dataLink.m_intervals.Clone(bSet, true);
				m_symbolLinks = dataLink.m_symbolLinks.Clone(bSet, true);
				m_symbolListLinks = dataLink.m_symbolListLinks.Clone(bSet, true);
				m_symbolLists = dataLink.m_symbolLists.Clone(bSet, true);
				m_symbols = dataLink.m_symbols.Clone(bSet, true);
			}
		}

		#endregion ISettableObject Members

		#region IDataLink Members

		public bool IsLinkedTo(LinkResolution linkResolution, IDataLink dataLink)
		{
			bool bLinkedTo = false;
			// A null query is false for every resolution without reaching the switch, so the
			// exception below is thrown only for a non-null query.
			if (dataLink != null)
			{
				switch (linkResolution)
				{
				// None is never counted as linked.
				case LinkResolution.None:
					break;

				case LinkResolution.Interval:
					// Each case asks only the family's selected default slot.
					bLinkedTo = IsIntervalLinkedTo(DefaultIndex, dataLink);
					break;

				case LinkResolution.Provider:
					bLinkedTo = IsProviderLinkedTo(DefaultIndex, dataLink);
					break;

				case LinkResolution.Symbol:
					bLinkedTo = IsSymbolLinkedTo(DefaultIndex, dataLink);
					break;

				case LinkResolution.SymbolList:
					bLinkedTo = IsSymbolListLinkedTo(DefaultIndex, dataLink);
					break;

				default:
					// Any value other than the five handled cases throws.
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
				}
			}
			return bLinkedTo;
		}

		#endregion IDataLink Members
	}
}
