using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Links;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// Defines what symbol should be used for a particular pane from a particular interval.
	/// 
	/// The symbol can be eitier specified directly as an ISymbol object (usuall taken from a datalink), 
	/// or indirectly by specifying a textual representation for the symbol, to be evaluated at runtime.
	/// 
	/// The inreval can similarly be specified directly as a textual representation (e.g. "1" or "10m", see also Interval::Parse),
	/// or as a datalink object. In this case the interval is the one that the link evaluates to.
	/// </summary>	
	[Serializable]
	public class ChartSymbol : ChildObject, IDataLinkRefListParent
	{
		#region Construction / Init / Copy

		public ChartSymbol() { }
		public ChartSymbol(ChartCell parent) : base(parent)
		{}

		/// <summary>
		/// Total clear
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			// The list is created only once and reused afterwards; either way it is emptied below.
			if (m_dataLinkRefList == null)
				DataLinkRefList  = new DataLinkRefList(this);
			m_interval = Interval.Empty;
			m_nPane = -1;
			m_sText = String.Empty;
			m_symbol = null;
			m_dataLinkRefList.Clear();
		}

		/// <summary>
		/// Total copy
		/// </summary>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ChartSymbol s =  o as ChartSymbol;
			base.Copy(o, bSet, bTotal);

			m_interval = s.m_interval;
			m_nPane = s.m_nPane;
			m_sText = s.m_sText;
			m_symbol = s.m_symbol;
			// A partial copy keeps this object's own links and copies only the plain fields.
			if (bTotal)
				DataLinkRefList = s.m_dataLinkRefList.Clone(bSet, true) as DataLinkRefList;
		}


		#endregion

		#region DataLinkRefListParent

		/// <summary>
		/// Order matters: slot 0 holds the interval link and slot 1 the symbol link, matching the
		/// indexes used by IntervalLink and SymbolLink. The list setter also requires exactly this
		/// many entries.
		/// </summary>
		static readonly DataLinkRefListItem[] listItems = new DataLinkRefListItem[] {
			new DataLinkRefListItem(LinkResolution.Interval),
			new DataLinkRefListItem(LinkResolution.Symbol)
		};

		public DataLinkManager DataLinkManager
		{
			get 
			{
				ChartCell chart = Parent as ChartCell;
				if (chart != null)
					return chart.DataLinkManager;
				return null;
			}
		}

		public DataLinkRefList DataLinkRefList
		{
			get { return m_dataLinkRefList; }
			set
			{
				// A null list or one of the wrong size is rejected, so indexes 0 and 1 are always
				// valid afterwards. The list is then re-parented to this object.
				if (value == null || value.Count != listItems.Length)
					throw new PSSDKException(PSSDKExceptionCode.InternalError);
				m_dataLinkRefList = value;
				m_dataLinkRefList.Parent = this;
			}
		}

		public bool IsDataLinkUsed(IDataLink link)
		{
			return link != null && m_dataLinkRefList != null && m_dataLinkRefList.IsLinkUsed(link);
		}

		DataLinkRefListItem[] IDataLinkRefListParent.ListItems
		{
			get { return listItems; }
		}

		#endregion


		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);

			// a symbol must have an interval and symbol specification
			if ((m_symbol == null && SymbolLink == null && String.IsNullOrEmpty(m_sText))
				|| (m_interval.IsEmpty && IntervalLink == null)
				|| (m_dataLinkRefList == null || m_dataLinkRefList.Parent != this))
			{
				throw new PSSDKException((PSSDKExceptionCode.InternalError));
			}
		}

		public void LinkSymbolText()
		{
			// Text is resolved only when neither a symbol object nor a symbol link is set. A
			// matching link is preferred over a direct symbol lookup.
			if (m_symbol == null && SymbolLink == null && !String.IsNullOrEmpty(m_sText))
			{				
				ChartCell chart = Parent as ChartCell;
				IDataLink self = chart.SelfDataLink;
				IDataLink link = self.FindSymbolLink(m_sText);
				if (link != null)
				{
					SymbolLink = link;
				}
				else
				{
					Symbol = self.FindSymbol(m_sText);
				}
			}
		}
					
		#region IDataLink

		
		/// <summary>
		/// Check if given object is used.
		/// Used to check for broken links
		/// Returns true, if this object uses it as symbol link
		/// </summary>
		public bool ReplaceDataLink(object Sender, bool bUnlink)
		{
			// Only the symbol link counts here; the interval link is not checked.
			IDataLink oLink = Sender as IDataLink;
			if (oLink != null)
			{
				if (oLink == SymbolLink)
				{
					return true;
				}
			}

			return false;
		}
		#endregion


		public bool UnlinkDataLink(IDataLink link)
		{
			return m_dataLinkRefList.RemoveLink(link);
		}

		public void ReplaceDataLinks(IDataLink linkOld, IDataLink linkNew)
		{
			if (IntervalLink == linkOld)
				IntervalLink = linkNew;
			if (SymbolLink == linkOld)
				SymbolLink = linkNew;
		}

		/// <summary>
		/// Returns a label string suitable to be displayed to the end user,
		/// consisting of the symbol text and the interval text separated by              minus.
		/// Label strings are dynamic, so we never cache them
		/// </summary>
		public string DisplayText
		{
			get
			{
				string sSymbol;
				IDataLink symbol = SymbolLink;
				// The default link counts as unset here, so the ticker or the interval value is
				// shown instead. SymbolText does not make this exception.
				if (symbol != null && symbol != DataLink.Default)
					sSymbol =  symbol.Name;
				else if (m_symbol !=  null)
					sSymbol = m_symbol.Ticker;
				else
					sSymbol = String.Empty;

				string sInterval;
				IDataLink interval = IntervalLink;
				if (interval != null && interval != DataLink.Default)
					sInterval = interval.Name;
				else
					sInterval = m_interval.ToString();

				return CydaRo.SDK.PSString.JoinSpaceMinus(sSymbol, sInterval);
			}
		}

		public Interval Interval
		{
			get { return m_interval; }
			set 
			{ 
				m_interval = value;
				// An interval value and an interval link are kept mutually exclusive. A non-empty
				// value drops the link, while an empty value leaves it in place.
				if (!m_interval.IsEmpty && IntervalLink != null)
					IntervalLink = null;
			}
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IDataLink IntervalLink
		{
			get { return m_dataLinkRefList[0].Link; }
			set 
			{ 
				m_dataLinkRefList[0].Link = value;
				if (value != null && !m_interval.IsEmpty)
					m_interval = Interval.Empty;
			}
		} 

		public static string ObjectTypeName
		{
			get { return Resources.sSymbol; }
		}

		/// <summary>
		/// -1 matches the value set by Clear.
		/// </summary>
		[DefaultValue(-1)]
		public int PaneIndex
		{
			get { return m_nPane; }
			set { m_nPane = value; }
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISymbol Symbol
		{
			get { return m_symbol; }
			set 
			{ 
				m_symbol = value;
				// Same exclusivity as Interval: a non-null symbol drops the symbol link.
				if (m_symbol != null && SymbolLink != null)
					SymbolLink = null;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataLink SymbolLink
		{
			get { return m_dataLinkRefList[1].Link; }
			set 
			{
				m_dataLinkRefList[1].Link = value;
				if (value != null && m_symbol != null)
					m_symbol = null;
			}
		}

		[DefaultValue("")]
		public string SymbolText 
		{
			get 
			{
				IDataLink link = SymbolLink;
				if (link != null)
					return link.Name;
				if (m_symbol != null)
					return m_symbol.Ticker;
				return m_sText;
			}
			set 
			{ 
				m_sText = value;
			}
		} 

		Interval m_interval;
		DataLinkRefList m_dataLinkRefList;
		int m_nPane;
		string m_sText;
		ISymbol m_symbol;

	}

}
