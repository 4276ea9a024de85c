using System;
using System.Drawing;

namespace GALNENIA.Cells.Basic
{
	internal enum HorizontalPosition
	{
		Left = 0,
		Center = 1,
		Right = 2
	}

	internal enum GridArea
	{
		None = 0,
		Header = 1,
		Row = 2,
		Cell = 3,
		Button = 4,
		Splitter = 5,
		Border = 6,
		Empty = 7
	}

	public struct ButtonInfo
	{
		public bool Visible;
		public Rectangle Bounds;
	}

	internal enum DefaultMode
	{
		Default = 0
	}

	internal enum ToggleState
	{
		Off = 0,
		On = 1
	}

	internal enum ValueKind
	{
		None = 0,
		Integer = 1,
		Float = 2,
		Text = 3,
		Boolean = 4
	}

	internal enum ListSortOrder
	{
		Ascending = 0,
		Descending = 1
	}

	internal enum EditAction
	{
		None = 0,
		Add = 1,
		Edit = 2,
		Move = 3,
		Delete = 4
	}

	internal enum ItemMoveDirection
	{
		None = 0,
		Up = 1,
		Down = 2
	}

	internal enum VerticalPosition
	{
		Top = 0,
		Middle = 1,
		Bottom = 2
	}

	internal enum ExpandState
	{
		Collapsed = 0,
		Expanded = 1
	}

	internal enum ItemSelectionMode
	{
		Single = 0,
		Multiple = 1
	}

	internal enum CellButtonKind
	{
		None = 0,
		Remove = 1,
		Toggle = 2,
		Edit = 3,
		Menu = 4
	}

	internal enum EmptyStyle
	{
		None = 0
	}

	internal enum CheckValue
	{
		Unchecked = 0,
		Checked = 1,
		Indeterminate = 2
	}

	internal enum AnchorPoint
	{
		TopLeft = 0,
		Top = 1,
		TopRight = 2,
		Left = 3,
		Center = 4,
		Right = 5,
		BottomLeft = 6,
		Bottom = 7,
		BottomRight = 8
	}

	internal enum LayoutOrientation
	{
		Horizontal = 0,
		Vertical = 1
	}

	internal enum VisibilityState
	{
		Hidden = 0,
		Visible = 1
	}

	internal enum UpdateMode
	{
		Immediate = 0,
		Deferred = 1
	}

	internal enum ProgressState
	{
		None = 0,
		Idle = 1,
		Running = 2,
		Paused = 3,
		Stopped = 4
	}

	internal enum ChangeSource
	{
		User = 0,
		Script = 1
	}

	internal enum ValueCompare
	{
		Less = 0,
		Equal = 1,
		Greater = 2
	}

	internal enum NoneValue
	{
		None = 0
	}

	internal enum TextCase
	{
		Normal = 0,
		Upper = 1,
		Lower = 2
	}

	internal enum ScrollDirection
	{
		None = 0,
		Forward = 1,
		Backward = 2
	}

	internal enum BorderKind
	{
		None = 0,
		Single = 1,
		Double = 2
	}
}
