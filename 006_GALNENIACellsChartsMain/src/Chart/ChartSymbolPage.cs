using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Links;
using A;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// A page of a chart: the symbol and interval it charts, by default those of the chart itself.
	/// </summary>
	[Serializable]
	public class ChartSymbolPage : ChildObject, IChartSymbolParent, ISymbolPage
	{
		private ChartSymbol m_symbol;
		private ChartSymbolPageStyle m_style;
		private int m_nIndex;

		public ChartSymbolPage()
		{
		}

		public ChartSymbolPage(IChartSymbolPageParent parent) : base(parent)
		{
		}

		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			if ((m_symbol == null) || !(Parent is IChartSymbolPageParent))
				throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
		}

		public override void Clear()
		{
			base.Clear();
			m_style = ChartSymbolPageStyle.Enabled;
			m_nIndex = -1;
			ChartSymbol = new ChartSymbol(Parent as ChartCell);
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ChartSymbolPage page = o as ChartSymbolPage;
			base.Copy(o, bSet, bTotal);
			m_style = page.m_style;
			m_nIndex = page.m_nIndex;
			if (bTotal)
				ChartSymbol = page.m_symbol.Clone(bSet, true) as ChartSymbol;
		}

		internal string GetText(bool bLabel)
		{
			string sText = m_symbol.DisplayText;
			if (bLabel && m_nIndex >= 0)
				sText = PSString.JoinSpaceMinus(PSString.JoinSpace(Resources.sPage, (m_nIndex + 1).ToString()), sText);
			return sText;
		}

		internal bool HasDataLink(IDataLink link)
		{
			return Enabled && IsDataLinkUsed(link);
		}

		public bool IsDataLinkUsed(IDataLink link)
		{
			return m_symbol.IsDataLinkUsed(link);
		}

		public bool IsObjectUsed(object o, bool bActiveOnly)
		{
			return (!bActiveOnly || Enabled) && (o != null) && (o == m_symbol.Symbol);
		}

		public void SwapDataLinks(IDataLink oldLink, IDataLink newLink)
		{
			m_symbol.ReplaceDataLinks(oldLink, newLink);
		}

		public ChartSymbol ChartSymbol
		{
			get { return m_symbol; }
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
				m_symbol = value;
				m_symbol.Parent = Parent;
			}
		}

		public override object Parent
		{
			get { return base.Parent; }
			set
			{
				base.Parent = value;
				if (m_symbol != null)
					m_symbol.Parent = value;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataLinkManager DataLinkManager
		{
			get { return m_symbol.DataLinkManager; }
		}

		[DefaultValue(true)]
		public bool Enabled
		{
			get { return (m_style & ChartSymbolPageStyle.Enabled) != 0; }
			set
			{
				if (value)
					m_style |= ChartSymbolPageStyle.Enabled;
				else
					m_style &= ~ChartSymbolPageStyle.Enabled;
			}
		}

		[XmlIgnore]
		public int Index
		{
			get { return m_nIndex; }
			set { m_nIndex = value; }
		}

		[XmlIgnore]
		public Interval Interval
		{
			get { return m_symbol.Interval; }
			set { m_symbol.Interval = value; }
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataLink IntervalLink
		{
			get { return m_symbol.IntervalLink; }
			set { m_symbol.IntervalLink = value; }
		}

		public string Name
		{
			get { return Resources.sChartSymbolPage; }
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataLink SelfDataLink
		{
			get
			{
				ChartCell chart = Parent as ChartCell;
				return (chart != null) ? chart.SelfDataLink : null;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISymbol Symbol
		{
			get { return m_symbol.Symbol; }
			set { m_symbol.Symbol = value; }
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataLink SymbolLink
		{
			get { return m_symbol.SymbolLink; }
			set { m_symbol.SymbolLink = value; }
		}
	}
}
