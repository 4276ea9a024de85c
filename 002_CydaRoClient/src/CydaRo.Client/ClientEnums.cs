/*
 * Declares the client's enumerations. Some are plain state and kind lists. Others are [Flags]
 * sets, mostly of single bits, that are combined and tested with bitwise operators. The CellTables
 * and Charting namespaces repeat matching node, size and strip shapes for cell tables and charts.
 * Several enums are serializable, and renumbering their members can change how previously saved
 * values read back.
 */
namespace CydaRo.Client
{
    using System;

    public enum ViewMode
    {
        Normal = 0,
        Compact = 1,
        Detailed = 2,
    }

    internal enum UpdateKind
    {
        Partial = 0,
        Full = 1,
    }

    public enum ListOrder
    {
        Ascending = 0,
        Descending = 1,
    }

    internal enum LoadState
    {
        Idle = 0,
        Loading = 1,
        Loaded = 2,
    }

    public enum DockSide
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3,
    }

    public enum AlignKind
    {
        Near = 0,
        Center = 1,
        Far = 2,
        Stretch = 3,
    }

    internal enum HitArea
    {
        None = 0,
        Header = 1,
        Body = 2,
    }

    public enum CommandKind
    {
        None = 0,
        New = 1,
        Open = 2,
        Save = 3,
        SaveAs = 4,
        Close = 5,
        Cut = 6,
        Copy = 7,
        Paste = 8,
        Delete = 9,
        Properties = 10,
    }

    public enum ScrollKind
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
    }

    internal enum DragState
    {
        None = 0,
        Starting = 1,
        Dragging = 2,
        Dropped = 3,
    }

    internal enum ToggleState
    {
        Off = 0,
        On = 1,
    }

    public enum EditState
    {
        None = 0,
        Adding = 1,
        Editing = 2,
        Removing = 3,
        Moving = 4,
    }

    public enum BackgroundFill
    {
        None = 0,
        Solid = 1,
        Gradient = 2,
    }

    public enum OwnerKind
    {
        Local = 0,
        Shared = 1,
    }

    internal enum ParseToken
    {
        None = 0,
        Name = 1,
        Number = 2,
        Text = 3,
        Symbol = 4,
    }

    public enum PaneLayout
    {
        Single = 0,
        Horizontal = 1,
        Vertical = 2,
        Grid = 3,
    }

    internal enum CaptureState
    {
        Released = 0,
        Captured = 1,
    }

    /// <summary>
    /// Bits combine, e.g. Layout | Paint is 5.
    /// </summary>
    [Flags]
    public enum RefreshFlags
    {
        None = 0,
        Layout = 1,
        Data = 2,
        Paint = 4,
    }

    public enum ObjectKind
    {
        None = 0,
        Chart = 1,
        Table = 2,
        Study = 3,
        Drawing = 4,
        Symbol = 5,
        SymbolList = 6,
        Workspace = 7,
        Page = 8,
        Layout = 9,
        Style = 10,
        Template = 11,
        Alert = 12,
        Order = 13,
        Account = 14,
        Position = 15,
        Script = 16,
        Custom = 17,
    }

    /// <summary>
    /// Bits combine, e.g. Added | Modified is 5; None means no change bits are set.
    /// </summary>
    [Flags]
    public enum ChangeFlags
    {
        None = 0,
        Added = 1,
        Removed = 2,
        Modified = 4,
        Moved = 8,
    }

    /// <summary>
    /// None is -1, so it lies outside the 0 to 15 range of Column0 through Column15.
    /// </summary>
    public enum ColumnId
    {
        None = -1,
        Column0 = 0,
        Column1 = 1,
        Column2 = 2,
        Column3 = 3,
        Column4 = 4,
        Column5 = 5,
        Column6 = 6,
        Column7 = 7,
        Column8 = 8,
        Column9 = 9,
        Column10 = 10,
        Column11 = 11,
        Column12 = 12,
        Column13 = 13,
        Column14 = 14,
        Column15 = 15,
    }

    internal enum ScanDirection
    {
        Forward = 0,
        Backward = 1,
    }

    /// <summary>
    /// Each base kind is followed by its Objects kind on the next bit, using bits 0 to 9.
    /// FullSupport is 65535, all sixteen low bits, which covers the ten named bits and six unnamed
    /// ones.
    /// </summary>
    [Serializable]
    [Flags]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum ClientType
    {
        None = 0,
        Analytics = 1,
        AnalyticObjects = 2,
        Cells = 4,
        CellObjects = 8,
        General = 16,
        GeneralObjects = 32,
        Trading = 64,
        TradingObjects = 128,
        Workspace = 256,
        WorkspaceObjects = 512,
        FullSupport = 65535,
    }
}

namespace CydaRo.Client.CellTables
{
    using System;

    /// <summary>
    /// Modified and Selected can be set together, giving 3.
    /// </summary>
    [Serializable]
    [Flags]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum CellNodeStyle
    {
        None = 0,
        Modified = 1,
        Selected = 2,
    }

    /// <summary>
    /// Same names and values as ChartSizeType: None is 0 and the four sides are 1 to 4.
    /// </summary>
    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum CellSizeType
    {
        None = 0,
        Bottom = 1,
        Left = 2,
        Right = 3,
        Top = 4,
    }

    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum CellStripType
    {
        Empty = 0,
        Single = 1,
        Row = 2,
        Column = 3,
    }
}

namespace CydaRo.Client.Charting
{
    using System;

    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [Flags]
    public enum ChartNodeStyle
    {
        None = 0,
        Modified = 1,
        Selected = 2,
    }

    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum ChartSizeType
    {
        None = 0,
        Bottom = 1,
        Left = 2,
        Right = 3,
        Top = 4,
    }

    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum ChartStripType
    {
        Empty = 0,
        Single = 1,
        Row = 2,
        Column = 3,
    }

    /// <summary>
    /// Nine option bits from 1 to 256, e.g. ShowGrid | ShowLegend is 12.
    /// </summary>
    [Serializable]
    [Flags]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum ChartStyle
    {
        None = 0,
        ShowCursorLabel = 1,
        ShowCrosshairs = 2,
        ShowGrid = 4,
        ShowLegend = 8,
        ShowSessionBreaks = 16,
        ShowTimeArea = 32,
        ShowValueLabels = 64,
        ShowValuesOnLeft = 128,
        ShowValuesOnRight = 256,
    }

    /// <summary>
    /// Bits start at 256, leaving the low byte clear. Default is ShowGrid | ShowLegend | ShowTitle
    /// = 1792 and leaves ShowInTracker off.
    /// </summary>
    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [Flags]
    public enum ChartViewStyle
    {
        None = 0,
        ShowGrid = 256,
        ShowLegend = 512,
        ShowTitle = 1024,
        ShowInTracker = 2048,
        Default = ShowGrid | ShowLegend | ShowTitle,
    }
}

namespace CydaRo.Client.Objects
{
    using System;

    /// <summary>
    /// Nonpersistent has the same value as Active, so both names set and test the same bit, and a
    /// stored 1 reads back as either.
    /// </summary>
    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [Flags]
    public enum WorkspaceStyle
    {
        None = 0,
        Active = 1,
        EmptyUndoOnSave = 2,
        LimitExprLevels = 4,
        LimitUndoSteps = 8,
        Nonpersistent = 1,
    }
}

namespace CydaRo.Client.Plugins
{
    using System;

    /// <summary>
    /// Enabled and UseSymbolListName combine to 3.
    /// </summary>
    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [Flags]
    public enum SymbolSectionStyle
    {
        None = 0,
        Enabled = 1,
        UseSymbolListName = 2,
    }

    /// <summary>
    /// Not a flag set: a value is either Embedded or Linked.
    /// </summary>
    [Serializable]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum SymbolSectionType
    {
        Embedded = 0,
        Linked = 1,
    }

    [Serializable]
    [Flags]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    public enum SymbolSectionsPageStyle
    {
        None = 0,
        Enabled = 1,
    }
}
