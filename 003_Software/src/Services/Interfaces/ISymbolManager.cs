using CydaRo.SDK.Objects;

namespace CydaRo.SDK
{
	/// <summary>
	/// Corresponds with a CydaRo object to manage symbols.
	/// </summary>
	public interface ISymbolManager : ISymbolParent
	{
		/// <summary>
		/// Creates a valid symbol.
		/// </summary>
		/// <param name="symbol">The symbol.</param>
		/// <param name="defaultMarket">The default market.</param>
		void CheckSymbol(ISymbol symbol, IMarketObject defaultMarket);

		/// <summary>
		/// Gets the symbol based on the ticker.
		/// </summary>
		/// <param name="sTicker">The ticker.</param>
		/// <returns>
		/// CydaRo.SDK.ISymbol.
		/// </returns>
		ISymbol FindSymbol(string sTicker);

		/// <summary>
		/// Gets a list of the recent symbols.
		/// </summary>
		/// <value>The recent symbols.</value>
		ISymbolListObject RecentSymbols { get; }
	}
}
