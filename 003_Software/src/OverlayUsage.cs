/*
 * Tallies how overlays use chart panes: counts of visible and hidden overlays per pane slot, a
 * separate hidden-pane count, a value count and style flags. The owner sets Pane to a slot before
 * GetOverlayUsage records an overlay, and Clear resets Pane to -1. Add merges another tally by
 * summing the counts and combining the flags, and GetPaneCount counts the slots in use.
 */
using System;
using System.Xml.Serialization;

using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Plugins
{
    public class OverlayUsage
    {

        #region Members
        /// <summary>
        /// Pane slots run from 0 to 19. GetOverlayUsage indexes the arrays with Pane directly, so a
        /// Pane of -1 or 20 or more throws IndexOutOfRangeException.
        /// </summary>
        const int PANES_MAX = 20;

        int m_nHiddenPanes;
        int m_nValues;
        OverlayUsageStyle m_style;
        int[] m_HiddenPaneIndices = new int[PANES_MAX];
        int m_nPane = -1;
        int[] m_PaneIndixes = new int[PANES_MAX];

        #endregion

        #region Construction
        public OverlayUsage()
        {
        }
        #endregion

        #region Methods
        public void Add(OverlayUsage other)
        {
            // Flags are combined, so a style set in either tally stays set.
            m_style |= other.m_style;
            for (int i = 0; i < PANES_MAX; i++)
            {
                m_PaneIndixes[i] += other.m_PaneIndixes[i];
                m_HiddenPaneIndices[i] += other.m_HiddenPaneIndices[i];
            }
            m_nHiddenPanes += other.m_nHiddenPanes;
            m_nValues += other.m_nValues;
        }

        public void Clear()
        {
            for (int i = 0; i < PANES_MAX; i++)
            {
                m_HiddenPaneIndices[i] = 0;
                m_PaneIndixes[i] = 0;
            }

            m_nHiddenPanes = 0;
            m_nPane = -1;
            m_nValues = 0;
            m_style = OverlayUsageStyle.None;
        }

        public void GetOverlayUsage(OverlayPlugin overlay, OverlayInstance instance)
        {
            // Values are counted for hidden overlays too.
            m_nValues += overlay.ValuesCount;
            if (!overlay.Hidden)
            {
                ChartPaneType pane = overlay.PaneType;

                // The Background and legend flags are raised only by visible overlays in the Chart
                // pane.
                if (pane == ChartPaneType.Chart)
                {
                    if (overlay.Background)
                        Background = true;
                    if (overlay.ShowInLegend)
                        ShowLegend = true;
                }

                m_PaneIndixes[m_nPane]++;
            }
            else
            {
                m_HiddenPaneIndices[m_nPane]++;
            }
        }

        /// <summary>
        /// Return the number of panes this overlay is using. Note the number does not guarantee the order of the panes.
        /// </summary>
        /// <param name="bAllowHidden"></param>
        /// <returns></returns>
        public int GetPaneCount(bool bAllowHidden)
        {
            // Counts slots holding at least one visible overlay. When hidden panes are allowed, it
            // also counts slots with hidden overlays plus HiddenPanes. For example, visible counts
            // [2,0,1], hidden counts [0,1,0] and HiddenPanes 1 give 2 without hidden panes and 4
            // with them, and a slot present in both arrays is counted twice.
            int i;
            int nCount = 0;
            if (bAllowHidden)
            {
                for (i = 0; i < PANES_MAX; i++)
                {
                    if (m_HiddenPaneIndices[i] > 0)
                        nCount++;
                }

                nCount += m_nHiddenPanes;
            }

            for (i = 0; i < PANES_MAX; i++)
            {
                if (m_PaneIndixes[i] > 0)
                    nCount++;
            }
            return nCount;
        }
        #endregion

        #region Properties
        /// <summary>
        /// A replacement array must hold at least 20 entries, because Add and Clear always loop
        /// over 20 slots.
        /// </summary>
        public int[] HiddenPaneIndices
        {
            get { return m_HiddenPaneIndices; }
            set { m_HiddenPaneIndices = value; }
        }

        public int HiddenPanes
        {
            get { return m_nHiddenPanes; }
            set { m_nHiddenPanes = value; }
        }

        public int Pane
        {
            get { return m_nPane; }
            set { m_nPane = value; }
        }

        public int[] PaneIndices
        {
            get { return m_PaneIndixes; }
            set { m_PaneIndixes = value; }
        }

        public int Values
        {
            get { return m_nValues; }
            set { m_nValues = value; }
        }

        //-- Flags--
        [XmlIgnoreAttribute]
        public bool Background
        {
            get { return (m_style & OverlayUsageStyle.Background) != 0; }
            set { EnableStyle(OverlayUsageStyle.Background, value); }
        }

        /// <summary>
        /// Sets the flag bit when bAdd is true and clears it otherwise, leaving the other bits
        /// unchanged.
        /// </summary>
        void EnableStyle(OverlayUsageStyle style, bool bAdd)
        {
            if (bAdd)
                m_style |= style;
            else
                m_style &= ~style;
        }

        [XmlIgnoreAttribute]
        public bool ShowLegend
        {
            get { return (m_style & OverlayUsageStyle.ShowLegend) != 0; }
            set { EnableStyle(OverlayUsageStyle.ShowLegend, value); }
        }

        public OverlayUsageStyle Style
        {
            get { return m_style; }
            set { m_style = value; }
        }

        #endregion

    }
}
