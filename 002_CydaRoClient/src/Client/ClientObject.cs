using System;

namespace CydaRo.Client
{
	[Serializable()]
	public class Symbol:CydaRo.SDK.ChildObject,CydaRo.SDK.ISymbol,IComparable<CydaRo.SDK.ISymbol>
	{
		private CydaRo.SDK.Objects.IMarketObject m_market=null;
		private string m_sTicker=string.Empty;
		public Symbol()
		{
		}
		public Symbol(CydaRo.SDK.ISymbolParent A):base(A)
		{
		}
		public Symbol(CydaRo.SDK.ISymbolParent A,string B):base(A)
		{
			Ticker=B;
		}
		public int CompareTo(CydaRo.SDK.ISymbol other)
		{
			return string.CompareOrdinal(m_sTicker,other.Ticker);
		}
		public override void Clear()
		{
			base.Clear();
			m_market=null;
			m_sTicker=string.Empty;
		}
		public override void Copy(object o,bool bSet,bool bTotal)
		{
			Symbol oSymbol=o as Symbol;
			base.Copy(o,bSet,bTotal);
			m_market=oSymbol.m_market;
			m_sTicker=oSymbol.m_sTicker;
		}
		public CydaRo.SDK.Objects.IMarketObject MarketObject
		{
			get
			{
				if(m_market == null)
				{
					CydaRo.SDK.ISymbolParent oParent=Parent as CydaRo.SDK.ISymbolParent;
					if(oParent != null)
					{
						m_market=oParent.DefaultMarket;
					}
				}
				return m_market;
			}
			set
			{
				m_market=value;
			}
		}
		public string Ticker
		{
			get
			{
				return m_sTicker;
			}
			set
			{
				if(!string.IsNullOrEmpty(value))
				{
					m_sTicker=value.ToUpperInvariant();
				}
				else
				{
					m_sTicker=string.Empty;
				}
			}
		}
	}
}
