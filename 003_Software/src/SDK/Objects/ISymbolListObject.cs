/*
 * Declares a named list of ISymbol children exposed as a PSList, with lookup by symbol string and
 * a Tickers string that can be read and set.
 */
using Microsoft.Win32;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for ISymbolListObject.
	/// </summary>
	public interface ISymbolListObject	: INamedObject, IObjectParent<ISymbol>, ISymbolParent
	{
		ISymbol			FindSymbol(string sSymbol);
		PSList<ISymbol>			Symbols
		{
			get;
		}
		string			Tickers
		{
			get;
			set;
		}
	}
}
