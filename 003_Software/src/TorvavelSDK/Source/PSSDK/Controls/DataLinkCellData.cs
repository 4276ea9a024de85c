using System;
using System.Windows.Forms;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Links;
using Drawing = System.Drawing;

namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// Class holding client-side "temporary" data for a data link cell.
    /// </summary>
    public class DataLinkCellData : ComboBoxCellData
    {
        #region Constructors
        /// <summary>
        /// Constructor for DataLinkCellData.
        /// </summary>
        public DataLinkCellData()
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Indicates whether the current instance precedes, equals, or comes after a
        /// specified object in the sort order.
        /// </summary>
        /// <param name="other">An object that implements the IComparable interface.</param>
        /// <returns>Value less than 0 indicates current instance precedes the specified
        /// cell data object; a value greater than 0 indicates the current instance
        /// follows the specified cell data object; and 0 indicates equivalence.</returns>
        public override int CompareTo(CellInstanceData other)
        {
            DataLinkCellData cellother = other as DataLinkCellData;
            // Rows are ordered by DisplayText, so they sort by link name when a link is set and by
            // the base text otherwise.
            return string.Compare(DisplayText, cellother.DisplayText);
        }

        /// <summary>
        /// Gets or sets the current data link object attached to this cell instance.
        /// </summary>
        public IDataLink DataLink
        {
            get { return m_datalink; }
            set { m_datalink = value; }
        }

        /// <summary>
        /// Overrides <see cref="CellInstanceData.DisplayText"/> property and
        /// returns the name of the link (or falls back to the default function
        /// if no link is present).
        /// </summary>
        public override string DisplayText
        {
            get
            {
                // The base text is used only when the link is null. The field starts as
                // DataLink.Default, so null arises only after the setter is given null.
                if (m_datalink != null)
                    return m_datalink.Name;
                return base.DisplayText;
            }
        }

        /// <summary>
        /// Gets the color of the current link object -- returns empty color
        /// if no link present.
        /// </summary>
        public Drawing::Color LinkColor
        {
            get
            {
                if (m_datalink != null)
                    return m_datalink.Color;

                // Color.Empty means there is no link color to apply.
                return Drawing::Color.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the link manager instance bound to this cell
        /// instance.
        /// </summary>
        public DataLinkManager LinkManager
        {
            get { return m_linkmanager; }
            set { m_linkmanager = value; }
        }

        /// <summary>
        /// Gets the link resolution mode for selecting the governing link.
        /// </summary>
        public LinkResolution LinkResolution
        {
            // This is always Provider. This cell data never takes a resolution mode from outside.
            get { return LinkResolution.Provider; }
        }

        #endregion

        #region Implementation

        DataLinkManager m_linkmanager;
        /// <summary>
        /// The field starts with the default link rather than null, so DisplayText and LinkColor
        /// come from it until another link is assigned.
        /// </summary>
        IDataLink m_datalink = CydaRo.SDK.Links.DataLink.Default;

        #endregion
    }
}
