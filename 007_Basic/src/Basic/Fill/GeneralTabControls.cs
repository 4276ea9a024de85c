/*
 * Declares two internal enums listing controls of a general tab and a ticker tab. Members take
 * implicit sequential values from zero, so their order fixes their numbers.
 */
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;

namespace GALNENIA.Overlays.Basic.Fill
{
	internal enum GeneralTabControl
	{
		GENERAL_PANEL,
		HORZ_LABEL,
		HORZ_EDIT,
		GRID_GROUP,
		CONDITION_GROUP,
		STYLE_EDIT,
		SHOW_CHECK,
		TYPE_EDIT,
		HATCH_EDIT,
		COLOR_1_EDIT,
		COLOR_2_EDIT,
		COLOR_3_EDIT,
	}

	internal enum TickerTabControl
	{
		GRIDSTYLE_EDIT_COMBO,
		TICKER_LABEL,
		LINESTYLE_EDIT_COMBO,
        TICKERDISPLAY_EDIT_COMBO,
        TICKERPLACEMENT_EDIT_COMBO,
		IMPERICAL_CHECK,
		SHOW_BOX_CHECK,
		BOX_COLOR_COMBO,
		COMBO_GROUP,
	}
}
