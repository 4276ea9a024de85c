/*
 * Declares two internal enums listing the controls on an overlay tab and a ticker tab, numbered in
 * declaration order from zero.
 */
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;

namespace GALNENIA.Overlays.Basic.Fill
{
	internal enum OverlayTabControl
	{
		GENERAL_PANEL,
		DISPLAY_COMBO_LABEL,
		DISPLAY_COMBO_EDIT,
		GRIDSTYLE_COMBO_LABEL,
		GRIDSTYLE_COMBO_EDIT,
	}
	internal enum OverlayTickerControl
	{
		HEADERTYPE_EDIT,
		TICKER_LABEL,
		TICKERDISPLAY_EDIT,
		TICKERPLACEMENT_EDIT,
	}
}
