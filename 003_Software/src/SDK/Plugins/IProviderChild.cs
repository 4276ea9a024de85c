using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Data a provider keeps for one symbol on behalf of its clients.
	/// </summary>
	public interface IProviderChild : ILockObject
	{
		void			AbortRequest();
		Exception		Exception
		{
			get;
		}
		bool			Historical
		{
			get;
		}
		bool			IsRequestPending
		{
			get;
		}
		DateTime		LastUsedTime
		{
			get;
			set;
		}
		IProviderPlugin	Provider
		{
			get;
		}
		ISymbol			Symbol
		{
			get;
		}
		string			Ticker
		{
			get;
		}
	}
}
