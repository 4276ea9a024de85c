/*
 * Holds the value of an interval combo-box cell, which is either a data link or an interval, with
 * the link taking precedence whenever it is set. Assigning a non-empty Interval, directly or by
 * parsing Text, drops the link, so a typed value replaces a chosen link. CompareTo sorts cells
 * that have no link by interval and cells with a link by case-sensitive display name, and puts
 * linked cells after unlinked ones. Bounds and LinkManager are stored as given with no checks.
 */
using System;
using System.Drawing;

namespace CydaRo.SDK.Controls
{
    public class IntervalCellData : 
        ComboBoxCellData
    {
        /// <summary>
        /// Starts as DataLink.Default, so a new cell shows that link's name until a non-empty
        /// interval is assigned.
        /// </summary>
        Links.IDataLink     m_dataLink  = Links.DataLink.Default;
        Interval            m_interval  = Interval.Empty;
        Rectangle           m_bounds    = Rectangle.Empty;
        Links.DataLinkManager  m_linkManager;

        public IntervalCellData()
        {
        }

        #region CellInstanceData Members

        /// <summary>
        /// Orders unlinked cells first, then linked ones; the cast result is dereferenced without a
        /// null check, so other must be a non-null IntervalCellData.
        /// </summary>
        public override int CompareTo(CellInstanceData other)
        {
            IntervalCellData intervaldata = other as IntervalCellData;

            if (m_dataLink != null)
            {
                if (intervaldata.m_dataLink == null)
                {
                    // This cell has a link and the other has none, so this one sorts after it.
                    return +1;
                }

                // Both cells have links, so they are ordered by link name, case-sensitively
                // because ignoreCase is false.
                return string.Compare(DisplayText, other.DisplayText, false);
            }
            else if (intervaldata.m_dataLink != null)
            {
                return -1;
            }

            // Neither cell has a link, so the intervals decide the order.
            return m_interval.CompareTo(intervaldata.m_interval);
        }

        #endregion CellInstanceData Members

        #region Properties

        public override Rectangle Bounds
        {
            get
            {
                return m_bounds;
            }
            set
            {
                m_bounds = value;
            }
        }

        public Links.IDataLink DataLink
        {
            get
            {
                return m_dataLink;
            }
            set
            {
                m_dataLink  = value;
            }
        }

        public override string DisplayText
        {
            get
            {
                // A set link hides the interval entirely; without one the interval's string form
                // is shown.
                if (m_dataLink != null)
                {
                    return m_dataLink.Name;
                }

                return Text;
            }
        }

        public Interval Interval
        {
            get
            {
                return m_interval;
            }
            set
            {
                m_interval = value;

                // An empty interval leaves the link in place; any other interval clears it, so
                // DisplayText and LinkColor switch to the interval.
                if (!m_interval.IsEmpty)
                {
                    m_dataLink = null;
                }
            }
        }

        public Color LinkColor
        {
            get
            {
                if (m_dataLink != null)
                {
                    return m_dataLink.Color;
                }

                // Unlinked cells report Color.Empty rather than a default colour.
                return Color.Empty;
            }
        }

        public Links.DataLinkManager LinkManager
        {
            get
            {
                return m_linkManager;
            }
            set
            {
                m_linkManager = value;
            }
        }

        public override string Text
        {
            get
            {
                return m_interval.ToString();
            }
            set
            {
                // Goes through the Interval property, so a parsed non-empty value also clears the
                // link.
                Interval    = Interval.Parse(value);
            }
        }

        #endregion Properties
    }
}
