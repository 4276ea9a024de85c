/*
 * Abstract ICellLink that forwards each link member to an inner ICellLink held in m_link. While no
 * inner link is set, getters return neutral values: null, Color.Empty, -1 or false. Setters throw
 * InvalidObject in that state. Clone and Copy give special treatment to ReservedCellLink and
 * CellLinkOwner instances. Those two kinds are shared by reference rather than duplicated, and
 * copying from an owner goes through the virtual Link setter.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

using CydaRo.SDK.Plugins;

using A;

namespace CydaRo.SDK.Links
{
    [Serializable]
    public abstract class WrappedCellLink : ICellLink
    {
        /// <summary>
        /// Clear is virtual and is called before any derived constructor body runs. In the base,
        /// m_link is still null here, so the base Clear does nothing.
        /// </summary>
        public WrappedCellLink()
        {
            Clear();
        }
        #region ICellLink Members

        [XmlIgnore]
        public CellPlugin Cell
        {
            get
            {
                if (m_link != null)
                    return m_link.Cell;
                return null;
            }
            set
            {
                if (m_link != null)
                    m_link.Cell = value;
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        public virtual CellLinkManager CellLinkManager
        {
            get
            {
                if (m_link != null)
                    return m_link.CellLinkManager;
                return null;
            }
        }

        [XmlIgnore]
        public virtual Color Color
        {
            get
            {
                if (m_link != null)
                    return m_link.Color;
                return Color.Empty;
            }
            set
            {
                if (m_link != null)
                    m_link.Color = value;
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        /// <summary>
        /// -1 signals that there is no inner link to take an ID from.
        /// </summary>
        public int ID
        {
            get
            {
                if (m_link != null)
                    return m_link.ID;
                return -1;
            }
        }

        [XmlIgnore]
        public virtual bool InUse
        {
            get { return (m_link != null) && m_link.InUse; }
            set
            {
                if (m_link != null)
                    m_link.InUse = value;
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        [XmlIgnore]
        public virtual bool Linked
        {
            get { return (m_link != null) && m_link.Linked; }
            set
            {
                if (m_link != null)
                    m_link.Linked = value;
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        [XmlIgnore]
        public virtual string Name
        {
            get 
            { 
                if (m_link != null)
                    return m_link.Name;
                return null;
            }
            set
            {
                if (m_link != null)
                    m_link.Name = value;
                else
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        public virtual void Clear()
        {
            if (m_link != null)
                m_link.Clear();
        }

        #endregion


        #region ISettableObject Members

        /// <summary>
        /// ReservedCellLink and CellLinkOwner instances return themselves, so clones keep pointing
        /// at the same link. Any other type is created fresh from its runtime type by PSReflection,
        /// and its state is filled through Copy.
        /// </summary>
        public object Clone(bool bSet, bool bTotal)
        {
            ReservedCellLink reserved = this as ReservedCellLink;
            if (reserved != null)   
                return this;

            CellLinkOwner owner = this as CellLinkOwner;
            if (owner != null)
                return this;

            WrappedCellLink b = PSReflection.CreateInstance(GetType()) as WrappedCellLink;
            b.Copy(this, bSet, bTotal);
            return b;
        }

        /// <summary>
        /// Copying from a ReservedCellLink leaves this object unchanged. Copying from an owner
        /// copies the owner's inner link state into this inner link. Any other source is cast to
        /// WrappedCellLink and its inner link is copied the same way. In both copying cases this
        /// object must already have an inner link.
        /// </summary>
        public virtual void Copy(object o, bool bSet, bool bTotal)
        {
            ReservedCellLink reserved = o as ReservedCellLink;
            if (reserved != null)
                return;

            CellLinkOwner owner = o as CellLinkOwner;
            if (owner != null)
            {
                // owner.m_link is private but reachable here because CellLinkOwner is handled as a
                // WrappedCellLink inside this class.
                m_link.Copy(owner.m_link, bSet, bTotal);
                // Assigning through the virtual Link setter lets subclasses react to the refreshed
                // link; the field value itself does not change.
                Link = m_link;
                return;
            }

            WrappedCellLink w = o as WrappedCellLink;
            m_link.Copy(w.m_link, bSet, bTotal);
        }
        #endregion

        /// <summary>
        /// Virtual so that subclasses can intercept reads and writes of the inner link.
        /// </summary>
        public virtual ICellLink Link
        {
            get { return m_link; }
            set { m_link = value; }
        }

        #region Variables Declarations

        private ICellLink m_link;
		#endregion
	}
}
