using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;

using PC = CydaRo.SDK.PropertyCaption;
using PI = CydaRo.SDK.Controls.PropertyItem;

namespace A
{
	/// <summary>
	/// Workspace data property form.
	/// </summary>
	public class GO : PropertyListForm
	{
		private IContainer components;
		/// <summary>
		/// Workspace data property form constructor.
		/// </summary>
		public GO()
		{
			SuspendLayout();
			InitializeComponent();
			PI[] items = {
				new ObjectRefPropertyItem(0, string.Empty, PC.DataSource, string.Empty, CellStyle.NoLinks),
				new ObjectRefPropertyItem(1, string.Empty, PC.SymbolList, CellStyle.NoLinks),
				new SymbolPropertyItem(PropertyName.SymbolText, PropertyName.Symbol, string.Empty, PC.Symbol, CellStyle.NoEditButton), new IntervalPropertyItem(PropertyName.Interval, string.Empty, PC.Interval, CellStyle.NoLinks) };

			PropertyList.AddPropertyItems(items);
			ResumeLayout(true);
		}
		/// <summary>
		/// Get object data link.
		/// </summary>
		/// <param name="cell">Cell.</param>
		/// <returns>Data link.</returns>
		public override IDataLink CellSelfLink(Cell cell)
		{
			return ParentObject is WorkspaceObject cgo ? cgo.SelfDataLink : (IDataLink)null;
		}
		/// <summary>
		/// Edited workspace object.
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public WorkspaceObject OH
		{
			get
			{
				return ParentObject as WorkspaceObject;
			}
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
				ParentObject = value;
			}
		}
		/// <summary>
		/// Enable controls.
		/// </summary>
		public override void EnableControls()
		{
			bool flag = ParentObject is WorkspaceObject && Initialized;
			PropertyList.SetItemEnabled(0, flag);
			PropertyList.SetItemEnabled(1, flag);
			PropertyList.SetItemEnabled(2, flag);
			PropertyList.SetItemEnabled(3, flag);
		}
		/// <summary>
		/// Dispose.
		/// </summary>
		/// <param name="disposing">Dispose flag.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Init controls.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
		}
	}

    /// <summary>
    /// Plugin provider.
    /// </summary>
	public class HO : CydaRo.SDK.Plugins.IPluginProvider
	{
		/// <summary>
		/// Provider constructor.
		/// </summary>
		public HO()
		{
		}
		/// <summary>
		/// Plugin items.
		/// </summary>
		public CydaRo.SDK.Plugins.PluginItem[] Items
		{
			get
			{
				CydaRo.SDK.Plugins.PluginItem[] items = new CydaRo.SDK.Plugins.PluginItem[]{GALNENIA.Cells.Basic.ScreenItems.ConditionScreenItem.PluginItem, GALNENIA.Cells.Basic.SignalItems.ConditionSignalItem.ItemDefinition, GALNENIA.Cells.Basic.MessageLog.MessageLogCell.bv, NO.A, GALNENIA.Cells.Basic.ObjectManager.ObjectManagerCell.ItemDescriptor, GALNENIA.Cells.Basic.Tracker.TrackerCell.b, GALNENIA.Cells.Basic.ScreenItems.ValueScreenItem.PluginItem, GALNENIA.Cells.Basic.SignalItems.ValueSignalItem.ItemDescriptor};

				return items;
			}
		}
		/// <summary>
		/// Plugin version.
		/// </summary>
		public Version Version
		{
			get
			{
				return CydaRo.SDK.Plugins.VersionInfo.Current;
			}
		}
	}
}

namespace GALNENIA.Cells.Basic.MessageLog
{
	using A;
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using CydaRo.Client;
	using CydaRo.Client.Controls;
	using CydaRo.Client.Objects;
	using CydaRo.SDK;
	using CydaRo.SDK.Controls;
	using CydaRo.SDK.Links;
	using CydaRo.SDK.Objects;
	using CydaRo.SDK.Plugins;

	/// <summary>
	/// Message log cell.
	/// </summary>
	[Serializable]
	public class MessageLogCell : CellPlugin
	{
		#region CellPlugin

		/// <summary>
		/// Plugin style.
		/// </summary>
		public const CellPluginStyle A = 0;
		/// <summary>
		/// Plugin item.
		/// </summary>
		public static readonly PluginItem bv = new PluginItem(typeof(MessageLogCell), PluginType.Cell, Resources.sMessageLogCell, (long)A);
		/// <summary>
		/// Override plugin item.
		/// </summary>
		public override PluginItem Item
		{
			get
			{
				return bv;
			}
		}
		/// <summary>
		/// Clear all.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
		}
		/// <summary>
		/// Copy plugin style.
		/// </summary>
		/// <param name="o">Plugin.</param>
		/// <param name="bSet">Is set format.</param>
		/// <param name="bTotal">Is total.</param>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
		}
		/// <summary>
		/// Override context menu.
		/// </summary>
		public override MenuStrip Menu
		{
			get
			{
				return MessageLogControl == null ? null : MessageLogControl.Menu;
			}
		}

		internal DO MessageLogControl
		{
			get
			{
				return Control as DO;
			}
		}
		/// <summary>
		/// Override topic id.
		/// </summary>
		public override int TopicId
		{
			get
			{
				return 1747;
			}
		}
		/// <summary>
		/// Create cell user control.
		/// </summary>
		/// <returns>Cell user control.</returns>
		protected override ICellUserControl CreateNewControl()
		{
			return new DO(this);
		}

        /// <summary>
        /// Override get min height.
        /// </summary>
        /// <param name="graphics">Graphics.</param>
        /// <param name="nWidth">Width.</param>
        /// <returns>Min height.</returns>
		public override int GetMinHeight(Graphics graphics, int nWidth)
		{
			return 40;
		}
        /// <summary>
        /// Override get min width.
        /// </summary>
        /// <param name="graphics">Graphics.</param>
        /// <returns>Min width.</returns>
		public override int GetMinWidth(Graphics graphics)
		{
			return 40;
		}
		#endregion
	}
}
