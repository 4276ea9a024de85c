using System;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// A data link that forwards every member to the data link it wraps.
	/// </summary>
	[Serializable]
	public abstract class WrappedDataLink : IDataLink
	{
		private IDataLink m_link;

		public WrappedDataLink()
		{
			Clear();
		}

		#region IDataLink Members

		[XmlIgnore]
		public virtual IDataLink BaseLink
		{
			get { return (m_link != null) ? m_link.BaseLink : null; }
			set { Target.BaseLink = value; }
		}

		[XmlIgnore]
		public virtual Color Color
		{
			get { return (m_link != null) ? m_link.Color : Color.Empty; }
			set { Target.Color = value; }
		}

		public virtual DataLinkManager DataLinkManager
		{
			get { return (m_link != null) ? m_link.DataLinkManager : null; }
		}

		[XmlIgnore]
		public Interval DefaultInterval
		{
			get { return (m_link != null) ? m_link.DefaultInterval : Interval.Empty; }
			set { Target.DefaultInterval = value; }
		}

		[XmlIgnore]
		public int DefaultIntervalIndex
		{
			get { return (m_link != null) ? m_link.DefaultIntervalIndex : 0; }
			set { Target.DefaultIntervalIndex = value; }
		}

		[XmlIgnore]
		public IProviderObject DefaultProvider
		{
			get { return (m_link != null) ? m_link.DefaultProvider : null; }
			set { Target.DefaultProvider = value; }
		}

		[XmlIgnore]
		public int DefaultProviderIndex
		{
			get { return (m_link != null) ? m_link.DefaultProviderIndex : 0; }
			set { Target.DefaultProviderIndex = value; }
		}

		[XmlIgnore]
		public ISymbol DefaultSymbol
		{
			get { return (m_link != null) ? m_link.DefaultSymbol : null; }
			set { Target.DefaultSymbol = value; }
		}

		[XmlIgnore]
		public int DefaultSymbolIndex
		{
			get { return (m_link != null) ? m_link.DefaultSymbolIndex : 0; }
			set { Target.DefaultSymbolIndex = value; }
		}

		[XmlIgnore]
		public ISymbolListObject DefaultSymbolList
		{
			get { return (m_link != null) ? m_link.DefaultSymbolList : null; }
			set { Target.DefaultSymbolList = value; }
		}

		[XmlIgnore]
		public int DefaultSymbolListIndex
		{
			get { return (m_link != null) ? m_link.DefaultSymbolListIndex : 0; }
			set { Target.DefaultSymbolListIndex = value; }
		}

		public int ID
		{
			get { return (m_link != null) ? m_link.ID : -1; }
		}

		[XmlIgnore]
		public int IntervalCount
		{
			get { return (m_link != null) ? m_link.IntervalCount : 0; }
			set { Target.IntervalCount = value; }
		}

		[XmlIgnore]
		public virtual bool InUse
		{
			get { return (m_link != null) && m_link.InUse; }
			set { Target.InUse = value; }
		}

		[XmlIgnore]
		public virtual bool Linked
		{
			get { return (m_link != null) && m_link.Linked; }
			set { Target.Linked = value; }
		}

		[XmlIgnore]
		public virtual string Name
		{
			get { return (m_link != null) ? m_link.Name : null; }
			set { Target.Name = value; }
		}

		[XmlIgnore]
		public int ProviderCount
		{
			get { return (m_link != null) ? m_link.ProviderCount : 0; }
			set { Target.ProviderCount = value; }
		}

		[XmlIgnore]
		public int SymbolCount
		{
			get { return (m_link != null) ? m_link.SymbolCount : 0; }
			set { Target.SymbolCount = value; }
		}

		[XmlIgnore]
		public int SymbolListCount
		{
			get { return (m_link != null) ? m_link.SymbolListCount : 0; }
			set { Target.SymbolListCount = value; }
		}

		public IDataLink FindSymbolLink(string sName)
		{
			return (m_link != null) ? m_link.FindSymbolLink(sName) : null;
		}

		public ISymbol FindSymbol(string sTicker)
		{
			return (m_link != null) ? m_link.FindSymbol(sTicker) : null;
		}

		public void FixSymbolMarket(ISymbol symbol)
		{
			Target.FixSymbolMarket(symbol);
		}

		public Interval GetInterval(int nInterval, bool bResolveLink)
		{
			return (m_link != null) ? m_link.GetInterval(nInterval, bResolveLink) : Interval.Empty;
		}

		public IDataLink GetIntervalLink(int nInterval)
		{
			return (m_link != null) ? m_link.GetIntervalLink(nInterval) : null;
		}

		public IProviderObject GetProvider(int nProvider)
		{
			return (m_link != null) ? m_link.GetProvider(nProvider) : null;
		}

		public IDataLink GetProviderLink(int nProvider)
		{
			return (m_link != null) ? m_link.GetProviderLink(nProvider) : null;
		}

		public ISymbol GetSymbol(int nSymbol, bool bResolveLink)
		{
			return (m_link != null) ? m_link.GetSymbol(nSymbol, bResolveLink) : null;
		}

		public IDataLink GetSymbolLink(int nSymbol)
		{
			return (m_link != null) ? m_link.GetSymbolLink(nSymbol) : null;
		}

		public ISymbolListObject GetSymbolList(int nSymbolList)
		{
			return (m_link != null) ? m_link.GetSymbolList(nSymbolList) : null;
		}

		public IDataLink GetSymbolListLink(int nSymbolList)
		{
			return (m_link != null) ? m_link.GetSymbolListLink(nSymbolList) : null;
		}

		public string GetSymbolName(int nSymbol)
		{
			return (m_link != null) ? m_link.GetSymbolName(nSymbol) : null;
		}

		public bool IsIntervalLinkedTo(int nInterval, IDataLink dataLink)
		{
			return (m_link != null) && m_link.IsIntervalLinkedTo(nInterval, dataLink);
		}

		public bool IsLinkedTo(LinkResolution linkResolution, IDataLink dataLink)
		{
			return (m_link != null) && m_link.IsLinkedTo(linkResolution, dataLink);
		}

		public bool IsProviderLinkedTo(int nProvider, IDataLink dataLink)
		{
			return (m_link != null) && m_link.IsProviderLinkedTo(nProvider, dataLink);
		}

		public bool IsSymbolLinkedTo(int nSymbol, IDataLink dataLink)
		{
			return (m_link != null) && m_link.IsSymbolLinkedTo(nSymbol, dataLink);
		}

		public bool IsSymbolListLinkedTo(int nSymbolList, IDataLink dataLink)
		{
			return (m_link != null) && m_link.IsSymbolListLinkedTo(nSymbolList, dataLink);
		}

		public void SetInterval(int nInterval, Interval interval)
		{
			Target.SetInterval(nInterval, interval);
		}

		public void SetIntervalLink(int nInterval, IDataLink dataLink)
		{
			Target.SetIntervalLink(nInterval, dataLink);
		}

		public void SetProvider(int nProvider, IProviderObject provider)
		{
			Target.SetProvider(nProvider, provider);
		}

		public void SetProviderLink(int nProvider, IDataLink dataLink)
		{
			Target.SetProviderLink(nProvider, dataLink);
		}

		public void SetSymbol(int nSymbol, string sSymbol)
		{
			Target.SetSymbol(nSymbol, sSymbol);
		}

		public void SetSymbol(int nSymbol, ISymbol symbol)
		{
			Target.SetSymbol(nSymbol, symbol);
		}

		public void SetSymbolLink(int nSymbol, IDataLink dataLink)
		{
			Target.SetSymbolLink(nSymbol, dataLink);
		}

		public void SetSymbolList(int nSymbolList, ISymbolListObject symbolList)
		{
			Target.SetSymbolList(nSymbolList, symbolList);
		}

		public void SetSymbolListLink(int nSymbolList, IDataLink dataLink)
		{
			Target.SetSymbolListLink(nSymbolList, dataLink);
		}

		#endregion

		#region ISettableObject Members

		public virtual void Clear()
		{
			if (m_link != null)
				m_link.Clear();
		}

		public object Clone(bool bSet, bool bTotal)
		{
			if (this is ReservedDataLink || this is DataLinkOwner)
				return this;

			WrappedDataLink w = PSReflection.CreateInstance(GetType()) as WrappedDataLink;
			w.Copy(this, bSet, bTotal);
			return w;
		}

		public virtual void Copy(object o, bool bSet, bool bTotal)
		{
			WrappedDataLink w = o as WrappedDataLink;
			if (w == null || w is ReservedDataLink || w.m_link == null)
				return;

			if (m_link != null)
				m_link.Copy(w.m_link, bSet, bTotal);
			else
				Link = w.m_link.Clone(bSet, bTotal) as IDataLink;
		}

		#endregion

		public virtual IDataLink Link
		{
			get { return m_link; }
			set { m_link = value; }
		}

		private IDataLink Target
		{
			get
			{
				if (m_link == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				return m_link;
			}
		}
	}
}
