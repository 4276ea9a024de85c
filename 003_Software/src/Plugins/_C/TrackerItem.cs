/*
 * TrackerItem is the abstract base for items held in a doubly linked chain through Next and
 * Previous, with their behaviour flags kept in one TrackerItemStyle bit mask. Subclasses supply
 * Draw and GetLabelWidth, both working through a TrackerDraw. Value3OverlayTrackerItem shows three
 * values of one overlay instance across three rows of default height. Its labels are drawn in the
 * label column, the second and third indented. Its values are drawn in the value column from the
 * same starting top, and Top then moves down three rows.
 */
using System;
using System.Drawing;

namespace CydaRo.SDK.Plugins
{
    [Serializable]
    public abstract class TrackerItem
    {
        public const int PadX = 1;
        public const int PadY = 0;
        /// <summary>
        /// Chain links and style mask: m_next and m_previous are only rewired by the Next and
        /// Previous setters and by Unlink, which keep both directions matched.
        /// </summary>
        private TrackerItem m_next;
        private TrackerItem m_previous;
        private TrackerItemStyle m_style;

        public abstract void Draw(TrackerDraw trackerDraw);
        public abstract int GetLabelWidth(TrackerDraw trackerDraw);

        public TrackerItem()
        {
        }

        /// <summary>
        /// On finalization the item takes itself out of the chain, joining its previous and next
        /// items to each other.
        /// </summary>
        ~TrackerItem()
        {
            Unlink();
        }

        public virtual bool CanHide
        {
            // True when the CanHide bit is set. IsStyle instead requires every bit of the given
            // style.
            get { return !((m_style & TrackerItemStyle.CanHide) == 0); }
            set { SetStyle(TrackerItemStyle.CanHide, value); }
        }

        public virtual bool CanRemove
        {
            get { return !((m_style & TrackerItemStyle.CanRemove) == 0); }
            set { SetStyle(TrackerItemStyle.CanRemove, value); }
        }

        public virtual bool DynamicLabel
        {
            get { return !((m_style & TrackerItemStyle.DynamicLabel) == 0); }
            set { SetStyle(TrackerItemStyle.DynamicLabel, value); }
        }

        public virtual bool Hidden
        {
            get { return !((m_style & TrackerItemStyle.Hidden) == 0); }
            set { SetStyle(TrackerItemStyle.Hidden, value); }
        }

        public TrackerItem Next
        {
            get { return m_next; }
            // Inserts value right after this item. For example, with A<->B, setting A.Next = X
            // gives A<->X<->B. X's old neighbours are not updated, so an item that is already
            // linked elsewhere should be unlinked first. Setting null clears B's back link and
            // cuts the chain after A.
            set
            {
                // Patch ourselves
                TrackerItem newItem = value;
                if (newItem != null)
                {
                    newItem.m_next = m_next;
                    newItem.m_previous = this;
                }
                if (m_next != null)
                {
                    m_next.m_previous = newItem;
                }

                m_next = newItem;
            }
        }

        public TrackerItem Previous
        {
            get { return m_previous; }
            // Mirror of Next: inserts value directly before this item. Setting null detaches the
            // previous side.
            set
            {
                // Patch ourselves
                TrackerItem newItem = value;
                if (newItem != null)
                {
                    newItem.m_previous = m_previous;
                    newItem.m_next = this;
                }
                if (m_previous != null)
                {
                    m_previous.m_next = newItem;
                }

                m_previous = newItem;
            }
        }

        /// <summary>
        /// By default this reports Hidden and ignores writes. Subclasses override the setter to act
        /// on the change.
        /// </summary>
        public virtual bool ShowParent
        {
            get { return Hidden; }
            set { }
        }

        public virtual int GetHeight(TrackerDraw trackerDraw)
        {
            return trackerDraw.DefaultHeight;
        }

        /// <summary>
        /// Measures the text TrackerDraw gives for this parent and index. bColor is passed through
        /// to the measurement.
        /// </summary>
        public int GetLabelWidth(TrackerDraw trackerDraw, IPluginParent parent, int nIndex, bool bColor)
        {
            string sLabel = trackerDraw.GetValuePluginText(parent, nIndex);
            return trackerDraw.MeasureLabelWidth(sLabel, bColor);
        }

        /// <summary>
        /// Returns 0 when there is no instance. The legend square is counted only when
        /// bIncludeColor is true and the plugin has one.
        /// </summary>
        public int GetLabelWidth(TrackerDraw trackerDraw, OverlayInstance instance, int nIndex,
            bool bIncludeColor, string sNameSuffix)
        {
            int nWidth = 0;
            if (instance != null)
            {
                OverlayPlugin plugin = instance.OverlayPlugin;
                bool bIncludeSquare = bIncludeColor ? plugin.HasLegendSquare : false;
                string sLabel = trackerDraw.GetOverlayLabel(instance, nIndex, sNameSuffix);
                nWidth = trackerDraw.MeasureLabelWidth(sLabel, bIncludeSquare);
            }
            return nWidth;
        }

        public virtual int GetValueWidth(TrackerDraw trackerDraw)
        {
            return trackerDraw.DefaultValueWidth;
        }

        /// <summary>
        /// All bits must match. For example, IsStyle(CanHide | Hidden) is false if only CanHide is
        /// set.
        /// </summary>
        public bool IsStyle(TrackerItemStyle style)
        {
            return (m_style & style) == style;
        }

        /// <summary>
        /// Sets or clears exactly the bits in style, leaving the other flags unchanged.
        /// </summary>
        public void SetStyle(TrackerItemStyle style, bool bOn)
        {
            if (bOn)
            {
                m_style |= style;
            }
            else
            {
                m_style &= ~style;
            }
        }

        public virtual void RemoveFromTracker()
        {
            Unlink();
        }

        /// <summary>
        /// Joins the neighbours to each other before clearing this item's own links. On an item
        /// with no neighbours it only nulls the fields.
        /// </summary>
        public void Unlink()
        {
            if (m_previous != null)
            {
                m_previous.m_next = m_next;
            }
            if (m_next != null)
            {
                m_next.m_previous = m_previous;
            }
            m_next = null;
            m_previous = null;
        }

        public virtual void UpdateStyle()
        {
        }
    }

    [Serializable]
    public class Value3OverlayTrackerItem : TrackerItem
    {
        private OverlayInstance m_instance;
        /// <summary>
        /// -1 marks a color or value offset that has not been assigned.
        /// </summary>
        private int m_nColor = -1;
        private int m_nColor2 = -1;
        private int m_nColor3 = -1;
        private int m_nValue = -1;
        private int m_nValue2 = -1;
        private int m_nValue3 = -1;
        private string m_sSuffix = string.Empty;
        private string m_sSuffix2 = string.Empty;
        private string m_sSuffix3 = string.Empty;

        public Value3OverlayTrackerItem()
        {
        }

        public Value3OverlayTrackerItem(OverlayInstance instance,
            int nValue, int nColor, string sSuffix,
            int nValue2, int nColor2, string sSuffix2,
            int nValue3, int nColor3, string sSuffix3)
        {
            m_instance = instance;

            m_nValue = nValue;
            m_nColor = nColor;
            m_sSuffix = sSuffix;

            m_nValue2 = nValue2;
            m_nColor2 = nColor2;
            m_sSuffix2 = sSuffix2;

            m_nValue3 = nValue3;
            m_nColor3 = nColor3;
            m_sSuffix3 = sSuffix3;
        }

        public override void Draw(TrackerDraw trackerDraw)
        {
            Rectangle clipBounds = trackerDraw.ClipBounds;
            int nTop = trackerDraw.Top;
            // Nothing is drawn and Top is not advanced when the item starts at or below the bottom
            // of the clip area.
            if (nTop >= clipBounds.Bottom)
            {
                return;
            }

            IDisplayInfo displayInfo = trackerDraw.DisplayInfo;

            // A -1 index means the instance has no data or values slot. The bar lookup below is
            // then skipped, and without a values index the values are skipped too.
            int nDataIndex = m_instance.DataIndex;
            int nValuesIndex = m_instance.ValuesIndex;

            // Default to tracker's bar
            int nBar = trackerDraw.Bar;

            // Override if we have a value
            if (nDataIndex != -1 && nValuesIndex != -1)
            {
                IBars bars = displayInfo.Bars(nDataIndex);
                if (bars != null)
                {
                    try
                    {
                        // GetActualBar runs while the bars are locked. The finally block releases
                        // the lock even if the lookup throws.
                        bars.EnterLock();
                        nBar = trackerDraw.GetActualBar(bars);
                    }
                    finally
                    {
                        bars.ExitLock();
                    }
                }
            }
            // Labels are drawn only when the clip area reaches left of the value column.
            if (clipBounds.Left < trackerDraw.ValueLeft)
            {
                // Labels
                trackerDraw.DrawOverlayLabel(m_instance, m_nValue, nBar, true, m_sSuffix);

                // Draw value 2 and 3 as indented
                try
                {
                    // Indent is paired with Unindent in a finally block, so the indentation cannot
                    // leak to later items. Only the first label passes true for its color
                    // argument.
                    trackerDraw.Indent();
                    trackerDraw.DrawOverlayLabel(m_instance, m_nValue2, nBar, false, m_sSuffix2);
                    trackerDraw.DrawOverlayLabel(m_instance, m_nValue3, nBar, false, m_sSuffix3);
                }
                finally
                {
                    trackerDraw.Unindent();
                }
            }
            if (clipBounds.Right > trackerDraw.ValueLeft && nValuesIndex != -1)
            {
                // Top is reset to the item's first row so the three values line up with the three
                // labels.
                trackerDraw.Top = nTop;
                // Each source slot is the instance's ValuesIndex plus the stored offset. For
                // example, ValuesIndex 10 and offset 2 draw source value 12.
                trackerDraw.DrawSourceValue(nValuesIndex + m_nValue, nBar);
                trackerDraw.DrawSourceValue(nValuesIndex + m_nValue2, nBar);
                trackerDraw.DrawSourceValue(nValuesIndex + m_nValue3, nBar);
            }

            // Top is set to exactly three rows below the start, whichever columns were drawn,
            // matching GetHeight.
            trackerDraw.Top = nTop + (3 * trackerDraw.DefaultHeight);
        }

        public int ColorIndex
        {
            get { return m_nColor; }
            set { m_nColor = value; }
        }

        public int ColorIndex2
        {
            get { return m_nColor2; }
            set { m_nColor2 = value; }
        }

        public int ColorIndex3
        {
            get { return m_nColor3; }
            set { m_nColor3 = value; }
        }

        /// <summary>
        /// Only the setter is overridden. It passes the flag on to the overlay plugin's Hidden, so
        /// m_instance must be set when this is called.
        /// </summary>
        public override bool ShowParent
        {
            set
            {
                base.ShowParent = value;

                // Update the corresponding overlay
                OverlayPlugin overlayPlugin = m_instance.OverlayPlugin;
                overlayPlugin.Hidden = value;
            }
        }

        public string Suffix
        {
            get { return m_sSuffix; }
            set { m_sSuffix = value; }
        }

        public string Suffix2
        {
            get { return m_sSuffix2; }
            set { m_sSuffix2 = value; }
        }

        public string Suffix3
        {
            get { return m_sSuffix3; }
            set { m_sSuffix3 = value; }
        }

        public int ValueIndex
        {
            get { return m_nValue; }
            set { m_nValue = value; }
        }

        public int ValueIndex2
        {
            get { return m_nValue2; }
            set { m_nValue2 = value; }
        }

        public int ValueIndex3
        {
            get { return m_nValue3; }
            set { m_nValue3 = value; }
        }

        public override int GetHeight(TrackerDraw trackerDraw)
        {
            return 3 * trackerDraw.DefaultHeight;
        }

        /// <summary>
        /// The second and third widths are measured inside the same Indent/Unindent pair that Draw
        /// uses for their labels.
        /// </summary>
        public override int GetLabelWidth(TrackerDraw trackerDraw)
        {
            int nWidth = 0;

            if (m_instance != null)
            {
                int nWidth1 =
                    GetLabelWidth(trackerDraw, m_instance, m_nValue, true, m_sSuffix);
                int nWidth2;
                int nWidth3;
                try
                {
                    trackerDraw.Indent();
                    nWidth2 =
                        GetLabelWidth(trackerDraw, m_instance, m_nValue2, true, m_sSuffix2);
                    nWidth3 =
                        GetLabelWidth(trackerDraw, m_instance, m_nValue3, true, m_sSuffix3);
                }
                finally
                {
                    trackerDraw.Unindent();
                }
                // The item's label width is the widest of the three. It stays 0 when there is no
                // instance.
                nWidth = PSMath.Max(nWidth1, nWidth2, nWidth3);
            }

            return nWidth;
        }

        /// <summary>
        /// With an instance, removal is handed to it. Without one, the item just unlinks itself
        /// from the chain.
        /// </summary>
        public override void RemoveFromTracker()
        {
            if (m_instance != null)
            {
                m_instance.RemoveTrackerItem(this);
            }
            else
            {
                Unlink();
            }
        }

        public override void UpdateStyle()
        {
            // The label counts as dynamic if any of the three color indices is dynamic for the
            // instance. Without an instance it is false.
            bool bDynamicLabel = m_instance != null && (m_instance.IsColorDynamic(m_nColor) ||
                m_instance.IsColorDynamic(m_nColor2) || m_instance.IsColorDynamic(m_nColor3));
            DynamicLabel = bDynamicLabel;
        }
    }
}
