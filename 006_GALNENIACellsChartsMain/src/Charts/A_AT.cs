using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK;
using System.Windows.Forms;
using GALNENIA.Cells.Charts.Chart;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace A
{
	internal sealed class ChartSymbolPageItem : ObjectItem
	{
		private IS listView;

		public ChartSymbolPageItem() : base() { }

		public ChartSymbolPageItem(IS listView)
		{
			this.listView = listView;
		}

		public override int DefaultColumnIndex
		{
			get { return 1; }
		}

		public CheckboxCellData CheckboxCellData
		{
			get { return GetCellData(0) as CheckboxCellData; }
		}

		public TextCellData TextCellData
		{
			get { return GetCellData(1) as TextCellData; }
		}

		public override bool EditCell(Cell cell)
		{
			ChartSymbolPage page = Object as ChartSymbolPage;

			bool result = SymbolPageDialog.A(this.listView, page);

			this.listView.UpdateParent();
			return result;
		}

		public override void UpdateData(bool bSave)
		{
			ChartSymbolPage page = Object as ChartSymbolPage;

			CheckboxCellData chk = this.CheckboxCellData;
			if (bSave)
			{
				this.Enabled = chk.Checked;
				page.Enabled = this.Enabled;
			}
			else
			{
				this.Enabled = page.Enabled;
				chk.Checked = this.Enabled;
				TextCellData text = this.TextCellData;
				text.Text = page.GetText(true);
			}
		}
	}

	internal class ChartColorPropertyForm : PluginPropertyListForm
	{
		private const string BackColorName = "BackColor";
		private const string CursorLabelBackColorName = "CursorLabelBackColor";
		private const string CursorLabelTextColorName = "CursorLabelTextColor";
		private const string GridColorName = "GridColor";
		private const string SessionBreaksColorName = "SessionBreaksColor";
		private const string TextColorName = "TextColor";
		private const string TimeAreaBackColorName = "TimeAreaBackColor";
		private const string TimeAreaLinesColorName = "TimeAreaLinesColor";
		private const string TimeAreaTextColorName = "TimeAreaTextColor";
		private const string ValueAreaBackColorName = "ValueAreaBackColor";
		private const string ValueAreaLinesColorName = "ValueAreaLinesColor";
		private const string ValueAreaTextColorName = "ValueAreaTextColor";

		private Container components = null;

		public ChartColorPropertyForm() : base()
		{
			SuspendLayout();

			InitializeComponent();

			PropertyItem[] items = new PropertyItem[]
			{
				new ColorPropertyItem(BackColorName, GALNENIA.Cells.Charts.Resources.sBackColor, GALNENIA.Cells.Charts.Resources.sBackground),
				new ColorPropertyItem(CursorLabelBackColorName, GALNENIA.Cells.Charts.Resources.sCursorLabelBackColor, GALNENIA.Cells.Charts.Resources.sCursorLabelBack, true),
				new ColorPropertyItem(CursorLabelTextColorName, GALNENIA.Cells.Charts.Resources.sCursorLabelTextColor, GALNENIA.Cells.Charts.Resources.sCursorLabelText),
				new ColorPropertyItem(GridColorName, GALNENIA.Cells.Charts.Resources.sGridColor, GALNENIA.Cells.Charts.Resources.sGrid),
				new ColorPropertyItem(SessionBreaksColorName, GALNENIA.Cells.Charts.Resources.sSessionBreaksColor, GALNENIA.Cells.Charts.Resources.sSessionBreaks),
				new ColorPropertyItem(TextColorName, GALNENIA.Cells.Charts.Resources.sTextColor, GALNENIA.Cells.Charts.Resources.sText),
				new ColorPropertyItem(TimeAreaBackColorName, GALNENIA.Cells.Charts.Resources.sTimeAreaBackColor, GALNENIA.Cells.Charts.Resources.sTimeAreaBack),
				new ColorPropertyItem(TimeAreaLinesColorName, GALNENIA.Cells.Charts.Resources.sTimeAreaLinesColor, GALNENIA.Cells.Charts.Resources.sTimeAreaLines),
				new ColorPropertyItem(TimeAreaTextColorName, GALNENIA.Cells.Charts.Resources.sTimeAreaTextColor, GALNENIA.Cells.Charts.Resources.sTimeAreaText),
				new ColorPropertyItem(ValueAreaBackColorName, GALNENIA.Cells.Charts.Resources.sValueAreaBackColor, GALNENIA.Cells.Charts.Resources.sValueAreaBack),
				new ColorPropertyItem(ValueAreaLinesColorName, GALNENIA.Cells.Charts.Resources.sValueAreaLinesColor, GALNENIA.Cells.Charts.Resources.sValueAreaLines),
				new ColorPropertyItem(ValueAreaTextColorName, GALNENIA.Cells.Charts.Resources.sValueAreaTextColor, GALNENIA.Cells.Charts.Resources.sValueAreaText)
			};

			this.PropertyList.AddPropertyItems(items);

			ResumeLayout(true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

		}
		#endregion

		public override void EnableControls()
		{
			ChartCell chart = this.Plugin as ChartCell;
			PropertyList list = this.PropertyList;

			bool showValues = chart.ShowValuesOnRight || chart.ShowValuesOnLeft;
			bool cursor = showValues && chart.ShowCursorLabel;
			list.SetItemEnabled(1, cursor);
			list.SetItemEnabled(2, cursor && chart.ShowValueLabels);
			list.SetItemEnabled(3, chart.ShowGrid);
			list.SetItemEnabled(4, chart.ShowSessionBreaks);
			bool time = chart.ShowTimeArea;
			list.SetItemEnabled(6, time);
			list.SetItemEnabled(7, time);
			list.SetItemEnabled(8, time);
			list.SetItemEnabled(9, showValues);
			list.SetItemEnabled(10, showValues);
			list.SetItemEnabled(11, showValues);
		}
	}

	internal sealed class ChartSymbolDisplay : DisposableObject
	{
		public ChartSymbolDisplay(ChartSymbol symbol, IDataLink dlink, IDataSourceSink inputSink)
		{
			this.symbol = symbol;

			IClientManager cm = PSSDK.ClientManager;

			display = cm.CreateDisplayInfo(true, true, false);

			display.ClientObject = this;

			display.DataLink = dlink;
			display.DataSourceSink = inputSink;
		}

		protected override bool PerformDisposeOperation()
		{
			bool result = base.PerformDisposeOperation();
			if (result)
			{
				if (display != null)
				{
					display.Dispose();
					display = null;
				}
			}
			return result;
		}

		GALNENIA.Cells.Charts.Chart.ChartSymbol symbol = null;
		IDisplayInfo display = null;
		int refCount = 0;
		ChartSymbolDisplayFlags flags = ChartSymbolDisplayFlags.None;

		public int ReferenceCount { get { return refCount; } set { refCount = value; } }

		public ChartSymbol Symbol
		{
			get { return symbol; }
			set
			{
				if (symbol != value)
				{
					symbol = value;
				}
			}
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IDataLink DataLink
		{
			get
			{
				if (display != null)
					return display.DataLink;
				return null;
			}
			set
			{
				if (display != null)
					display.DataLink = value;
			}
		}

		public IDisplayInfo Display
		{
			get { return display; }
		}

		private void SetFlag(ChartSymbolDisplayFlags flag, bool on)
		{
			if (on)
				flags |= flag;
			else
				flags &= ~flag;
		}

		[XmlIgnore]
		public bool NeedUpdateSymbol
		{
			get { return ((flags & ChartSymbolDisplayFlags.NeedUpdateSymbol) != 0); }
			set { SetFlag(ChartSymbolDisplayFlags.NeedUpdateSymbol, value); }
		}

		[XmlIgnore]
		public bool NeedUpdateInterval
		{
			get { return ((flags & ChartSymbolDisplayFlags.NeedUpdateInterval) != 0); }
			set { SetFlag(ChartSymbolDisplayFlags.NeedUpdateInterval, value); }
		}

		public void ChangeDataLinksFromChartCell(ChartCell chart)
		{
			IDataLink linkParent = this.DataLink;

			if (linkParent != null && chart != null)
			{
				DataLinkOwner owner = chart.SelfDataLink as DataLinkOwner;
				IDataLink dlink = chart.BaseDataLink;
				ISymbol symbol = chart.Symbol;
				IDataLink symbolLink = chart.SymbolLink;
				CydaRo.SDK.Interval interval = chart.Interval;
				IDataLink intervalLink = chart.IntervalLink;

				if (this.symbol != null)
				{
					IDataLink defLink = CydaRo.SDK.Links.DataLink.Default;
					IDataLink chartlink = this.symbol.SymbolLink;
					if (chartlink != defLink)
					{
						symbol = this.symbol.Symbol;
						symbolLink = chartlink;
					}
					chartlink = this.symbol.IntervalLink;
					if (chartlink != defLink)
					{
						interval = this.symbol.Interval;
						intervalLink = chartlink;
					}
				}

				IDataLink active = CydaRo.SDK.Links.DataLink.ActiveLink;
				bool activeWatchlist = (active == owner);
				bool activeCell = (chart.ActiveCell == chart);
				if (activeWatchlist && activeCell)
				{
					IDataLink dl_active = CydaRo.SDK.Links.DataLink.Active;
					if (intervalLink == dl_active)
						interval = linkParent.GetInterval(0, false);
					if (symbolLink == dl_active)
						symbol = linkParent.GetSymbol(0, false);
				}
				linkParent.SetSymbol(0, symbol);
				linkParent.SetSymbolLink(0, symbolLink);
				linkParent.SetInterval(0, interval);
				linkParent.SetIntervalLink(0, intervalLink);
			}
		}
	}

	[System.Flags]
	internal enum ChartSymbolDisplayFlags
	{
		None = 0,
		NeedUpdateSymbol = 0x01,
		NeedUpdateInterval = 0x02
	}

	public interface IChartSymbolParent : IPropertyParent
	{
		ChartSymbol ChartSymbol { get;}

		DataLinkManager DataLinkManager { get;}

		IDataLink SelfDataLink { get; }
	}

	public interface IChartPaneParent
	{
		CellLinkManager CellLinkManager { get; }

		CydaRo.SDK.PSList<ChartCellPane> ChartPanes { get; }

		DataLinkManager DataLinkManager { get; }

		bool HasOverlay { get; }

		IDataLink SelfDataLink { get; }

		Tracker Tracker { get; }
	}

	internal enum ThreeWayOption1
	{
		First = 0,
		Second = 1,
		Third = 2
	}

	internal enum TwoWayOption1
	{
		First = 0,
		Second = 1
	}

	internal enum FourWayOption1
	{
		First = 0,
		Second = 1,
		Third = 2,
		Fourth = 3
	}

	internal enum TwoWayOption2
	{
		First = 0,
		Second = 1
	}

	internal enum TwoWayOption3
	{
		First = 0,
		Second = 1
	}

	internal enum TwoWayOption4
	{
		First = 0,
		Second = 1
	}

	internal enum FourWayOption2
	{
		First = 0,
		Second = 1,
		Third = 2,
		Fourth = 3
	}

	internal enum ThreeWayOption2
	{
		First = 0,
		Second = 1,
		Third = 2
	}

	internal enum SixWayOption
	{
		First = 0,
		Second = 1,
		Third = 2,
		Fourth = 3,
		Fifth = 4,
		Sixth = 5
	}

	internal enum TwoWayOption5
	{
		First = 0,
		Second = 1
	}

	internal enum TwoWayOption6
	{
		First = 0,
		Second = 1
	}

	internal enum TwoWayOption7
	{
		First = 0,
		Second = 1
	}

	internal enum TwoWayOption8
	{
		First = 0,
		Second = 1
	}

	internal enum ThirteenWayOption
	{
		First = 0,
		Second = 1,
		Third = 2,
		Fourth = 3,
		Fifth = 4,
		Sixth = 5,
		Seventh = 6,
		Eighth = 7,
		Ninth = 8,
		Tenth = 9,
		Eleventh = 10,
		Twelfth = 11,
		Thirteenth = 12
	}

	internal enum TwoWayOption9
	{
		First = 0,
		Second = 1
	}
}
