/*
 * Holds the value of a symbol-selection combo cell, which names either a data link or a symbol
 * with a ticker. Display text, colour and sort order come from whichever one is set and from
 * whether the owning cell is editing this data as text.
 */
using System.Drawing;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Diagnostics;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
    /*
     * SELECT LINKS CELL
     */

    public class SymbolCellData : ComboBoxCellData
    {
        DataLinkManager peLinkManager;
        ISymbol peSymbol;
        /// <summary>
        /// Starts as DataLink.Default, so a new cell reports the default link until a symbol is
        /// assigned.
        /// </summary>
        IDataLink pLink = CydaRo.SDK.Links.DataLink.Default;
        Rectangle pbounds = Rectangle.Empty;

        public SymbolCellData()
        {
        }

        public override int CompareTo(CellInstanceData other)
        {
            // Ties between two linked or two unlinked entries fall to a case-sensitive comparison
            // of DisplayText.
            SymbolCellData ald = other as SymbolCellData;
			// null always sorts first
			if (pLink != null)
			{
				if (ald.pLink == null)
				{
					return 1;
				}
			}
			else if (ald.pLink != null)
			{
				return -1;
			}

            return string.Compare(DisplayText, other.DisplayText, false);
        }

        public override Rectangle Bounds
        {
            get
            {
                return pbounds;
            }

            set
            {
                pbounds = value;
            }
        }

        public IDataLink DataLink
        {
            get
            {
                return pLink;
            }

            set
            {
                pLink = value;
            }
        }


        public override string DisplayText
        {
            get
            {
                // Returns the link's name unless the cell is editing this data as text or no link
                // is set. In those cases it returns the ticker, which is empty when no symbol is
                // set.
                if (!Cell.IsEditTextData(this) && pLink != null)
                {
                    return pLink.Name;
                }

                return Ticker;
            }
        }

        public Color LinkColor
        {
            get
            {
                if (!Cell.IsEditTextData(this) && pLink != null)
                {
                    return pLink.Color;
                }

                return Color.Empty;
            }
        }

		// DataLink Manager
        public DataLinkManager LinkManager
        {
            get
            {
                return peLinkManager;
            }

            set
            {
                peLinkManager = value;
            }
        }

		// Symbol
		public ISymbol Symbol
		{
			get
			{
				return peSymbol;
			}

			set
			{
				peSymbol = value;

				// Assigning a symbol clears the link, so DisplayText and LinkColor switch to the
				// ticker and Color.Empty. Setting DataLink does not clear the symbol in turn.
				if (peSymbol != null)
				{
					pLink = null;
				}
			}
		}

		// Ticker
		public string Ticker
		{
			get
			{
				if (peSymbol != null)
				{
					return peSymbol.Ticker;
				}

				return string.Empty;
			}
		}
    }
}
