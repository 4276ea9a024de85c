/*
 * Declares the contracts that client views, cell tables and their hosts expose to each other.
 * These cover titled message handlers held in row and column slots; owners of overlays, inputs and
 * symbol sections; undo hosts; and edit parents whose BeginEdit and EndEdit calls carry undo
 * items. The cell table and chart view interfaces add a control, bounds, a context menu and a
 * settable needs-fixing flag on top of their edit-parent contracts. Code holding either one can
 * therefore reach undo, property editing and its own members through a single reference.
 */
namespace CydaRo.Client
{
    using CydaRo.SDK;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Links;
    using CydaRo.SDK.Messages;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;
    using CydaRo.SDK.Undo;
    using CydaRo.Client.CellTables;
    using CydaRo.Client.Plugins;
    using System.Drawing;
    using System.Windows.Forms;

    public interface ITitledHandler : IMessageHandler, ISettableObject
    {
        string Title { get; set; }
    }

    public interface IOverlayOwner
    {
        Overlay ActiveOverlay { get; set; }

        OverlayCollection Overlays { get; }
    }

    /// <summary>
    /// Row and Column are read-only; only the handler held in the slot can be replaced.
    /// </summary>
    public interface IHandlerSlot
    {
        ITitledHandler Handler { get; set; }

        int Row { get; }

        int Column { get; }
    }

    public interface IUndoHost
    {
        Control Control { get; }

        IUndo Undo { get; }

        void BeginUpdate();

        void EndUpdate();
    }

    /// <summary>
    /// Both section owner interfaces declare SelfDataLink, so a class implementing both can satisfy
    /// them with a single public property.
    /// </summary>
    public interface ISymbolSectionsPageOwner
    {
        void RefreshPages();

        PSList<SymbolSectionsPage> SymbolSectionsPages { get; }

        IDataLink SelfDataLink { get; }
    }

    public interface IInputOwner
    {
        IInput ActiveInput { get; set; }

        IInputManager InputManager { get; }

        TypeStyles InputStyles { get; }
    }

    public interface ISymbolSectionOwner : IPropertyParent
    {
        PSList<SymbolSection> SymbolSections { get; }

        IDataLink SelfDataLink { get; }
    }

    /// <summary>
    /// BeginEdit takes a CellMoveUndo item and EndEdit a CellSizeUndo item, so callers pass
    /// different item types to the two calls.
    /// </summary>
    public interface ICellEditParent : IObjectUndoParent, IPropertyEditParent, IUndoParent
    {
        void BeginEdit(bool enable, global::A.CellMoveUndo item);

        void EndEdit(bool enable, global::A.CellSizeUndo item);
    }

    /// <summary>
    /// ICellTable also inherits IMessageHandler, so a table can receive messages as well as act as
    /// an edit parent.
    /// </summary>
    public interface ICellTable : ICellEditParent, IObjectUndoParent, IPropertyEditParent, IUndoParent, IMessageHandler
    {
        void EnsureVisible(CellItem item);

        Control Control { get; }

        CellItem FocusItem { get; set; }

        CellPlugin CreatePlugin(ICellPluginContainer container, CellPluginStyle style);

        void ShowContextMenu(Point location);

        Rectangle TableBounds { get; }

        bool TableNeedsFixing { get; set; }

        void InvalidateItem(CellItem item);
    }

    public interface IActivatable
    {
        void Activate();

        void Deactivate();

        string Name { get; }

        bool CanAccept(object value);

        bool Apply();
    }

    public interface ICellPluginFactory : IMessageHandler
    {
        CellPlugin CreatePlugin(ICellTable table, CellPluginStyle style);

        void ShowContextMenu(Point location);
    }

    /// <summary>
    /// Like the cell version, the two edit calls take different undo item types: ChartStripUndo to
    /// begin and StripSizeUndo to end.
    /// </summary>
    public interface IChartEditParent : IObjectUndoParent, IPropertyEditParent, IUndoParent
    {
        void BeginEdit(bool enable, global::A.ChartStripUndo item);

        void EndEdit(bool enable, CydaRo.Client.Utilities.StripSizeUndo item);
    }

    /// <summary>
    /// Unlike ICellTable, this interface does not inherit IMessageHandler; it exposes its drawing
    /// state through ChartDraw instead.
    /// </summary>
    public interface IChartView : IChartEditParent, IObjectUndoParent, IPropertyEditParent, IUndoParent
    {
        Control Control { get; }

        IChartDraw ChartDraw { get; }

        void ShowContextMenu(Point location);

        Rectangle ChartBounds { get; }

        bool ChartNeedsFixing { get; set; }
    }
}
