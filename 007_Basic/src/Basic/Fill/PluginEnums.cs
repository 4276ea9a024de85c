/*
 * Collects internal enums for the fill overlay plugins. Most number tab controls sequentially from
 * zero, a few name modes, sides or directions, and the [Flags] enums define combinable style bits.
 */
using System;

namespace GALNENIA.Overlays.Basic.Fill
{
	internal enum FillTabControl
	{
		GENERAL_PANEL,
		CONDITION_LABEL,
		CONDITION_EDIT,
		FILL_GROUP,
		TYPE_EDIT,
		HATCH_EDIT,
		COLOR_1_EDIT,
		COLOR_2_EDIT,
	}

	internal enum FillEdgeSide
	{
		LEFT,
		RIGHT,
	}

	internal enum LegendTabControl
	{
		GENERAL_PANEL,
		LEGEND_CHECK,
		LABEL_CHECK,
		TICKER_CHECK,
	}

	internal enum LineTabControl
	{
		GENERAL_PANEL,
		LINE_GROUP,
		STYLE_EDIT,
		THICKNESS_EDIT,
		COLOR_EDIT,
		SHOW_CHECK,
	}

	internal enum BandTabControl
	{
		GENERAL_PANEL,
		UPPER_EDIT,
		LOWER_EDIT,
		FILL_EDIT,
		EDGE_EDIT,
	}

	/// <summary>
	/// Each flag is its own bit, so the flags combine. Example: ShowLine | ShowEdge is 5.
	/// </summary>
	[Flags]
	internal enum LineStyleFlags
	{
		None = 0,
		ShowLine = 0x0001,
		ShowFill = 0x0002,
		ShowEdge = 0x0004,
	}

	internal enum MarkerTabControl
	{
		GENERAL_PANEL,
		MARKER_GROUP,
		TYPE_EDIT,
		SIZE_EDIT,
		COLOR_EDIT,
		BORDER_EDIT,
		SHOW_CHECK,
	}

	internal enum ValueTabControl
	{
		GENERAL_PANEL,
		VALUE_LABEL,
		VALUE_EDIT,
		OFFSET_LABEL,
		OFFSET_EDIT,
		COLOR_EDIT,
		LINE_EDIT,
	}

	internal enum HorizontalLineTabControl
	{
		GENERAL_PANEL,
		VALUE_EDIT,
		COLOR_EDIT,
		LINE_EDIT,
	}

	internal enum ChannelTabControl
	{
		GENERAL_PANEL,
		UPPER_EDIT,
		LOWER_EDIT,
		FILL_EDIT,
		SHOW_CHECK,
	}

	internal enum FillRangeDirection
	{
		UP,
		DOWN,
		BOTH,
	}

	internal enum HistogramTabControl
	{
		GENERAL_PANEL,
		BASE_LABEL,
		BASE_EDIT,
		UP_COLOR_EDIT,
		DOWN_COLOR_EDIT,
		WIDTH_EDIT,
	}

	[Flags]
	internal enum MarkerStyleFlags
	{
		None = 0,
		ShowBorder = 0x0001,
		ShowFill = 0x0002,
		ShowLabel = 0x0004,
	}

	internal enum TextTabControl
	{
		GENERAL_PANEL,
		TEXT_LABEL,
		TEXT_EDIT,
		FONT_EDIT,
		COLOR_EDIT,
		ALIGN_EDIT,
	}

	[Flags]
	internal enum TextStyleFlags
	{
		None = 0,
		ShowBox = 0x0001,
		ShowBorder = 0x0002,
	}

	internal enum FillBarPosition
	{
		LEFT,
		CENTER,
		RIGHT,
	}

	internal enum RibbonTabControl
	{
		GENERAL_PANEL,
		COLOR_1_EDIT,
		COLOR_2_EDIT,
		EDGE_EDIT,
	}

	internal enum FillLabelPlacement
	{
		ABOVE,
		BELOW,
		CENTER,
	}

	internal enum CrossTabControl
	{
		GENERAL_PANEL,
		LINE_1_EDIT,
		LINE_2_EDIT,
		COLOR_EDIT,
		SHOW_CHECK,
		/// <summary>
		/// DEFAULT_EDIT aliases LINE_2_EDIT, so both have the value 2.
		/// </summary>
		DEFAULT_EDIT = LINE_2_EDIT,
	}

	internal enum FillShadeMode
	{
		NONE,
		ABOVE,
		BELOW,
	}

	internal enum ZoneTabControl
	{
		GENERAL_PANEL,
		TOP_EDIT,
		BOTTOM_EDIT,
		FILL_EDIT,
	}

	internal enum FillEdgeMode
	{
		NONE,
		LINE,
		FILL,
	}

	internal enum StepTabControl
	{
		GENERAL_PANEL,
		VALUE_EDIT,
		STEP_EDIT,
		COLOR_EDIT,
		LINE_EDIT,
	}

	[Flags]
	internal enum BandStyleFlags
	{
		None = 0,
		ShowUpper = 0x0001,
		ShowLower = 0x0002,
		ShowFill = 0x0004,
	}

	internal enum GridTabControl
	{
		GENERAL_PANEL,
		GRID_GROUP,
		STYLE_EDIT,
		COLOR_EDIT,
		SHOW_CHECK,
	}

	internal enum BoxTabControl
	{
		GENERAL_PANEL,
		HORZ_LABEL,
		HORZ_EDIT,
		VERT_LABEL,
		VERT_EDIT,
		BOX_GROUP,
		SHOW_BOX_CHECK,
		BOX_COLOR_EDIT,
		BORDER_EDIT,
		FILL_EDIT,
		TEXT_EDIT,
	}

	internal enum ArrowTabControl
	{
		GENERAL_PANEL,
		UP_GROUP,
		UP_COLOR_EDIT,
		UP_MARKER_EDIT,
		DOWN_GROUP,
		DOWN_COLOR_EDIT,
		DOWN_MARKER_EDIT,
	}

	internal enum FillArrowDirection
	{
		UP,
		DOWN,
		BOTH,
	}

	internal enum PaneTabControl
	{
		GENERAL_PANEL,
		BAR_AXIS_EDIT,
		VALUE_AXIS_EDIT,
		SCALE_EDIT,
		/// <summary>
		/// DEFAULT_EDIT aliases VALUE_AXIS_EDIT, value 2.
		/// </summary>
		DEFAULT_EDIT = VALUE_AXIS_EDIT,
	}

	internal enum SignalTabControl
	{
		GENERAL_PANEL,
		SIGNAL_EDIT,
		COLOR_EDIT,
		MARKER_EDIT,
	}

	[Flags]
	internal enum SignalStyleFlags
	{
		None = 0,
		ShowMarker = 0x0001,
		ShowLine = 0x0002,
	}

	internal enum LevelTabControl
	{
		GENERAL_PANEL,
		LEVEL_1_EDIT,
		LEVEL_2_EDIT,
		LEVEL_3_EDIT,
		COLOR_EDIT,
	}

	internal enum SpanTabControl
	{
		GENERAL_PANEL,
		START_EDIT,
		END_EDIT,
		FILL_EDIT,
		EDGE_EDIT,
	}

	[Flags]
	internal enum FillStyleFlags
	{
		/// <summary>
		/// ShowEdge uses bit 0x0001, the same bit as the overlay's private ShowEdge flag.
		/// </summary>
		None = 0,
		ShowEdge = 0x0001,
	}

	internal enum FillHeaderType
	{
		NONE,
		TEXT,
		VALUE,
		BOTH,
	}

	internal enum ColorTabControl
	{
		GENERAL_PANEL,
		COLOR_GROUP,
		UP_COLOR_EDIT,
		DOWN_COLOR_EDIT,
		SAME_COLOR_EDIT,
		EDGE_GROUP,
		EDGE_COLOR_EDIT,
		EDGE_LINE_EDIT,
		SHOW_EDGE_CHECK,
	}

	internal enum CandleTabControl
	{
		GENERAL_PANEL,
		BODY_EDIT,
		WICK_EDIT,
		UP_COLOR_EDIT,
		DOWN_COLOR_EDIT,
	}

	internal enum ValueTickerTabControl
	{
		GENERAL_PANEL,
		TICKER_LABEL,
		TICKERDISPLAY_EDIT,
		TICKERPLACEMENT_EDIT,
		FORMAT_LABEL,
		FORMAT_EDIT,
		PRECISION_LABEL,
		PRECISION_EDIT,
		SHOW_CHECK,
	}
}
