/*
 * Declares a data link built from four indexed slot families: intervals, providers, symbols and
 * symbol lists. Each family has a settable count, a getter, a setter, and a per-slot link to
 * another IDataLink with its own get, set and IsLinkedTo test. Each family also keeps a default
 * value paired with a default index, and the link itself can name a BaseLink. GetInterval and
 * GetSymbol take a bResolveLink flag alongside the slot index.
 */
using Microsoft.Win32;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Summary description for IDataLink.
	/// </summary>
	public interface IDataLink : ISettableObject
	{
		IDataLink		BaseLink
		{
			get;
			set;
		}
		System.Drawing.Color	Color
		{
			get;
			set;
		}
		DataLinkManager	DataLinkManager
		{
			get;
		}
		Interval		DefaultInterval
		{
			get;
			set;
		}
		int				DefaultIntervalIndex
		{
			get;
			set;
		}
		IProviderObject				DefaultProvider
		{
			get;
			set;
		}
		int				DefaultProviderIndex
		{
			get;
			set;
		}
		ISymbol		DefaultSymbol
		{
			get;
			set;
		}
		int				DefaultSymbolIndex
		{
			get;
			set;
		}
		ISymbolListObject			DefaultSymbolList
		{
			get;
			set;
		}
		int				DefaultSymbolListIndex
		{
			get;
			set;
		}
		/// <summary>
		/// FindSymbolLink looks up by name and returns an IDataLink, while FindSymbol further down
		/// takes a ticker string and returns an ISymbol.
		/// </summary>
		IDataLink		FindSymbolLink(string sName);
		Interval		GetInterval(int nInterval, bool bResolveLink);
		IDataLink		GetIntervalLink(int nInterval);
		IProviderObject				GetProvider(int nProvider);
		IDataLink		GetProviderLink(int nProvider);
		ISymbol		GetSymbol(int nSymbol, bool bResolveLink);
		IDataLink		GetSymbolLink(int nSymbol);
		ISymbolListObject			GetSymbolList(int nSymbolList);
		IDataLink		GetSymbolListLink(int nSymbolList);
		int				ID
		{
			get;
		}
		int				IntervalCount
		{
			get;
			set;
		}
		bool			InUse
		{
			get;
			set;
		}
		bool			IsIntervalLinkedTo(int nInterval, IDataLink dataLink);
		/// <summary>
		/// IsLinkedTo takes a LinkResolution instead of a slot index, unlike the four per-family
		/// IsXLinkedTo tests beside it.
		/// </summary>
		bool			IsLinkedTo(LinkResolution linkResolution, IDataLink dataLink);
		bool			IsProviderLinkedTo(int nProvider, IDataLink dataLink);
		bool			IsSymbolLinkedTo(int nSymbol, IDataLink dataLink);
		bool			IsSymbolListLinkedTo(int nSymbolList, IDataLink dataLink);
		bool			Linked
		{
			get;
			set;
		}
		string			Name
		{
			get;
			set;
		}
		int				ProviderCount
		{
			get;
			set;
		}
		void			SetInterval(int nInterval, Interval interval);
		void			SetIntervalLink(int nInterval, IDataLink dataLink);
		void			SetProvider(int nProvider, IProviderObject provider);
		void			SetProviderLink(int nProvider, IDataLink dataLink);
		/// <summary>
		/// A symbol slot can be set from a plain string or from an ISymbol. GetSymbolName at the
		/// end reads a slot back as a string.
		/// </summary>
		void			SetSymbol(int nSymbol, string sSymbol);
		void			SetSymbol(int nSymbol, ISymbol symbol);
		void			SetSymbolLink(int nSymbol, IDataLink dataLink);
		void			SetSymbolList(int nSymbolList, ISymbolListObject symbolList);
		void			SetSymbolListLink(int nSymbolList, IDataLink dataLink);
		int				SymbolCount
		{
			get;
			set;
		}
		int				SymbolListCount
		{
			get;
			set;
		}
		void			FixSymbolMarket(ISymbol symbol);
		ISymbol			FindSymbol(string sTicker);
		string			GetSymbolName(int nSymbol);
	}
}
