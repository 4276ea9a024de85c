using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using App.Interop;

namespace GALNENIA.Cells.Charts.Chart
{
	public class ChartSymbolBox : FocusAwareControlHost
	{
		private IDataLink dataSource;
		private DataLinkManager linkManager;
		private int linkIndex;
		private string symbolText;
		public ChartSymbolBox() : base(new SymbolCellControl())
		{
			this.InitializeSymbolBox();
		}
		public ChartSymbolBox(CellStyle style) : base(new SymbolCellControl(style))
		{
			this.InitializeSymbolBox();
		}
		private void InitializeSymbolBox()
		{
			SymbolCellControl symbolCellControl = (SymbolCellControl)base.Control;
			symbolCellControl.ParentObject = this;
			symbolCellControl.DataLinkProperty = PropertyName.DataLink;
			symbolCellControl.SymbolProperty = PropertyName.Symbol;
			symbolCellControl.SymbolLinkProperty = PropertyName.SymbolLink;
			symbolCellControl.SymbolTextProperty = PropertyName.SymbolText;
		}
		[XmlIgnore, System.Reflection.Obfuscation(Exclude = true), Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public IDataLink DataLink
		{
			get
			{
				return this.dataSource;
			}
			set
			{
				this.dataSource = value;
				this.UpdateData(false);
			}
		}
		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.Reflection.Obfuscation(Exclude = true)]
		public int Index
		{
			get
			{
				return this.linkIndex;
			}
			set
			{
				this.linkIndex = value;
			}
		}
		[XmlIgnore, Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public DataLinkManager LinkManager
		{
			get
			{
				return this.linkManager;
			}
			set
			{
				this.linkManager = value;
			}
		}
		[XmlIgnore, System.Reflection.Obfuscation(Exclude = true), Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public ISymbol Symbol
		{
			get
			{
				if (this.dataSource != null && this.dataSource.SymbolCount > 0)
				{
					return this.dataSource.GetSymbol(this.linkIndex, true);
				}
				return null;
			}
			set
			{
				if (this.dataSource != null && this.dataSource.SymbolCount > 0)
				{
					this.dataSource.SetSymbol(this.linkIndex, value);
				}
			}
		}
		public SymbolCell SymbolBox
		{
			get
			{
				return this.SymbolBoxControl.SymbolCell;
			}
		}
		public SymbolCellControl SymbolBoxControl
		{
			get
			{
				return base.Control as SymbolCellControl;
			}
		}
		[XmlIgnore, System.Reflection.Obfuscation(Exclude = true), Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public IDataLink SymbolLink
		{
			get
			{
				if (this.dataSource != null && this.dataSource.SymbolCount > 0)
				{
					return this.dataSource.GetSymbolLink(this.linkIndex);
				}
				return null;
			}
			set
			{
				if (this.dataSource != null && this.dataSource.SymbolCount > 0)
				{
					this.dataSource.SetSymbolLink(this.linkIndex, value);
				}
			}
		}
		[XmlIgnore, System.Reflection.Obfuscation(Exclude = true), Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public string SymbolText
		{
			get
			{
				return this.symbolText;
			}
			set
			{
				this.symbolText = value;
			}
		}
		public void ParseSymbol()
		{
			SymbolCellControl symbolCellControl = (SymbolCellControl)base.Control;
			symbolCellControl.ParseSymbol();
		}
		public void UpdateData(bool showExclamationImageForLinkedSymbol)
		{
			SymbolCellControl symbolCellControl = (SymbolCellControl)base.Control;
			symbolCellControl.UpdateData(showExclamationImageForLinkedSymbol, this.linkManager);
			this.Enabled = symbolCellControl.Enabled;
		}
	}
}
