/*
 * Combo box cell data that shows a cell link. DisplayText prefers the link's name and falls back
 * to the cell text when the link is null. Sorting compares display texts case-sensitively. The
 * link starts as the default link, and LinkColor is Empty when no link is set.
 */
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
	public class CellLinkCellData : ComboBoxCellData
	{
		public CellLinkCellData ()
			: base ()
		{
		}

		public override string DisplayText 
		{
			get { 
				if (CellLink != null)
					return CellLink.Name;
				return Text;
			}
		}

		public override int CompareTo (CellInstanceData other)
		{
			CellLinkCellData oOther = other as CellLinkCellData;
			return string.Compare (DisplayText, oOther.DisplayText, false);
		}

		private ICellLink m_CellLink = CydaRo.SDK.Links.CellLink.Default;
		public ICellLink CellLink
		{
			get { return m_CellLink; }
			set { m_CellLink = value; }
		}

		public Color LinkColor
		{
			get { if (CellLink != null) return CellLink.Color; return Color.Empty; }
		}

		private CellLinkManager m_oLinkManager;
		public CellLinkManager LinkManager
		{
			get { return m_oLinkManager; }
			set { m_oLinkManager = value; }
		}

		private TypeStyles m_oTypeStyles = TypeStyles.Full;
		public TypeStyles TypeStyles
		{
			get { return m_oTypeStyles; }
			set { m_oTypeStyles = value; }
		}
	}
}
