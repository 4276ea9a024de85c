using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for OverlayNameDelegate.
	/// </summary>
	public delegate string			OverlayNameDelegate(OverlayDataType type);
}
