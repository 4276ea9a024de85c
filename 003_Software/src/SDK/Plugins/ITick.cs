using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// One quote update of an <see cref="IQuotes"/>.
	/// </summary>
	public interface ITick
	{
		double			Ask
		{
			get;
		}
		double			AskSize
		{
			get;
		}
		DateTime		AskTime
		{
			get;
		}
		double			Bid
		{
			get;
		}
		double			BidSize
		{
			get;
		}
		DateTime		BidTime
		{
			get;
		}
		IQuotes			Quotes
		{
			get;
		}
		TickDirection	TickDirection
		{
			get;
		}
		DateTime		TickTime
		{
			get;
		}
		TickType		TickType
		{
			get;
		}
		double			Trade
		{
			get;
		}
		double			TradeSize
		{
			get;
		}
		DateTime		TradeTime
		{
			get;
		}
	}
}
