/*
 * Link bound to a cell plugin whose unlink, replace and swap requests are passed to the
 * CellLinkManager of its owner. Without an owner, or with an owner that has no manager, those
 * requests return false. All instances share one reserved default link.
 */
namespace CydaRo.SDK.Links
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;

    [Serializable]
    public class CellLink : Link, ICellLink, ISettableObject
    {
        private CellPlugin m_cell;
        private CellLinkOwner m_parent;
        /// <summary>
        /// Shared by every CellLink; Default returns it, and DefaultLink reads and writes the link
        /// it wraps.
        /// </summary>
        private static ReservedCellLink s_linkDefault = new ReservedCellLink(global::A.OM.sDefaultLink);

        public CellLink()
        {
        }

        public CellLink(CellLinkOwner parent)
        {
            m_parent = parent;
        }

        public override void Clear()
        {
            base.Clear();

            m_cell = null;
        }

        /// <summary>
        /// o must be a CellLink. An existing owner is kept, and the source's owner is adopted only
        /// when this link has none; the cell plugin is shared by reference, not cloned.
        /// </summary>
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            CellLink linkCopy = o as CellLink;

            if (m_parent == null)
                Parent = linkCopy.m_parent;

            base.Copy(o, bSet, bTotal);

            m_cell = linkCopy.m_cell;
        }

        /// <summary>
        /// Returns true only when a manager was found and asked to unlink; ReplaceRelated and
        /// SwapRelated follow the same rule.
        /// </summary>
        protected override bool UnlinkRelated()
        {
            CellLinkManager m = CellLinkManager;

            if (m != null)
            {
                m.Unlink(this);
                return true;
            }

            return false;
        }

        public CellLinkManager CellLinkManager
        {
            get { return m_parent == null ? null : m_parent.CellLinkManager; }
        }

        protected override bool ReplaceRelated(string name)
        {
            CellLinkManager m = CellLinkManager;

            if (m != null)
            {
                m.Replace(this, name);
                return true;
            }

            return false;
        }

        protected override bool SwapRelated()
        {
            CellLinkManager m = CellLinkManager;

            if (m != null)
            {
                m.Swap(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Excluded from XML serialization, so a deserialized link has no cell until one is set.
        /// </summary>
        [XmlIgnore]
        public CellPlugin Cell
        {
            get { return m_cell; }
            set { m_cell = value; }
        }

        public static ICellLink Default
        {
            get { return s_linkDefault; }
        }

        public static ICellLink DefaultLink
        {
            get { return s_linkDefault.Link; }
            set { s_linkDefault.Link = value; }
        }

        /// <summary>
        /// Hidden from XML, designers and the property browser; Copy fills it from the source when
        /// it is unset.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal CellLinkOwner Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }
    }
}
