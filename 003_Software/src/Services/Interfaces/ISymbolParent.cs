using CydaRo.SDK.Objects;

namespace CydaRo.SDK
{
	/// <summary>
	/// Defines the members an object must implement to act as the parent of an ISymbol.
	/// </summary>
	public interface ISymbolParent
	{
		/// <summary>
		/// Gets the market that an ISymbol can use if no other market is available.
		/// </summary>
		/// <value>The default market.</value>
		IMarketObject DefaultMarket { get; }
	}
}
