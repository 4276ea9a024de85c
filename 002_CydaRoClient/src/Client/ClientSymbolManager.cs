using System;
using CydaRo.Client;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Objects;

namespace A
{
	/// <summary>The client's ISymbolManager: finds symbols by ticker and keeps the recently used ones.</summary>
	internal sealed class ClientSymbolManager : DisposableObject, ISymbolManager
	{
		private SymbolListObject m_recentSymbols=null;
		public void CheckSymbol(ISymbol symbol,IMarketObject defaultMarket)
		{
			Symbol oSymbol=symbol as Symbol;
			if(oSymbol != null && oSymbol.MarketObject == null)
			{
				oSymbol.MarketObject=defaultMarket;
			}
		}
		public ISymbol FindSymbol(string sTicker)
		{
			if(string.IsNullOrEmpty(sTicker))
			{
				return null;
			}
			sTicker=sTicker.Trim().ToUpperInvariant();
			if(sTicker.Length == 0 || SymbolListObject.SymbolInvalid(sTicker))
			{
				return null;
			}
			EnterLock();
			try
			{
				SymbolListObject oRecent=RecentList;
				ISymbol oSymbol=oRecent.FindSymbol(sTicker);
				if(oSymbol == null)
				{
					oRecent.Tickers=PSString.JoinSpace(oRecent.Tickers,sTicker);
					oSymbol=oRecent.FindSymbol(sTicker);
				}
				return oSymbol;
			}
			finally
			{
				ExitLock();
			}
		}
		protected override bool PerformDisposeOperation()
		{
			bool bDone=base.PerformDisposeOperation();
			if(bDone && m_recentSymbols != null)
			{
				m_recentSymbols.Dispose();
				m_recentSymbols=null;
			}
			return bDone;
		}
		public IMarketObject DefaultMarket
		{
			get
			{
				IObjectLibrary oLibrary=PSSDK.ObjectLibrary;
				if(oLibrary != null)
				{
					return oLibrary.GetDefaultObject(ObjectType.Market,TypeStyles.Full) as IMarketObject;
				}
				return null;
			}
		}
		public ISymbolListObject RecentSymbols
		{
			get
			{
				return RecentList;
			}
		}
		private SymbolListObject RecentList
		{
			get
			{
				if(m_recentSymbols == null)
				{
					m_recentSymbols=new SymbolListObject();
					m_recentSymbols.Clear();
				}
				return m_recentSymbols;
			}
		}
	}
}
