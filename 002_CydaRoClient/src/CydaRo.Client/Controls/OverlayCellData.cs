using System;

using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Controls
{
    public class OverlayCellData : ComboBoxCellData
    {
        //-====-====
        // Fields
        private Overlay     m_overlay;

        //-====-====-
        // Operators
        public OverlayCellData()
        {
        }
        public OverlayCellData(OverlayComboBoxCell cp) : base(cp)
        {
        }

        //-====-====-
        // IComparable override
        public override int CompareTo(CellInstanceData other)
        {
            // Ordering follows the visible text and is case-sensitive, so it matches what the user
            // sees in the list.
            return string.Compare(DisplayText, other.DisplayText, false);
        }

        //-====-====
        // Properties
        public Overlay Overlay
        {
            get
            {
                return m_overlay;
            }
            set
            {
                m_overlay = value;
            }
        }

        public override string DisplayText
        {
            get
            {
                if (m_overlay != null)
                {
                    // A caption is used only when the parent is an OverlayComboBoxCell with
                    // UseCaption set; any other parent gets the plain label.
                    OverlayComboBoxCell op = Parent as OverlayComboBoxCell;
                    bool
                    bUseCaption =   (op != null && op.UseCaption);
                    return m_overlay.GetLabel(bUseCaption);
                }
                // With no overlay assigned, the plain cell text is shown.
                return Text;
            }
        }
    }
}
