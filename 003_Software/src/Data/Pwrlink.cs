using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CydaRo.SDK.Links
{
    /// <summary>
    /// Holds a <see cref="CellLink" /> and takes its <see cref="CellLinkManager" /> from its parent.
    /// </summary>
    [Serializable]
    public sealed class CellLinkOwner : WrappedCellLink
    {
        private ICellLinkOwnerParent m_parent = null;

        /// <summary>
        /// Constructs a new <see cref="CellLinkOwner" />.
        /// </summary>
        public CellLinkOwner()
        {
        }

        /// <summary>
        /// Constructs a new <see cref="CellLinkOwner" />.
        /// </summary>
        /// <param name="parent">Parent of link that will be created.</param>
        public CellLinkOwner(ICellLinkOwnerParent parent)
        {
            // The parent must be assigned before the link is created. The Link setter asks
            // CellLinkManager for the manager, so the swap goes to the parent's manager.
            m_parent = parent;
            // have to create a link or else we won't work well
            Link = new CellLink(this);
        }

        /// <summary>
        /// An owner that deserializes without a link is treated as invalid rather than left
        /// half-built.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            if (Link == null)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        /// <summary>
        /// Gets the <see cref="CellLinkManager" /> that handles this object.
        /// </summary>
        public override CellLinkManager CellLinkManager
        {
            get
            {
                // A parent's manager takes precedence, and the base manager is used only when no
                // parent is set.
                if (m_parent != null)
                {
                    return m_parent.CellLinkManager;
                }

                return base.CellLinkManager;
            }
        }
        
        /// <summary>
        /// Link returned must be of type CellLink.
        /// If set to a non null value, new Link's Parent will be set to this object.
        /// </summary>
        public override ICellLink Link
        {
            get
            {
                return base.Link;
            }
            set
            {
                // Assigning the same instance again is a no-op, so there is no reparenting and no
                // swap.
                if (base.Link != value)
                {
                    // if there is a CellLink, be sure to set the parent to ourselves
                    CellLink link = value as CellLink;

                    if (link != null)
                    {
                        link.Parent = this;
                    }
                    else if (value != null)
                    {
                        // Only CellLink or null is accepted. Any other ICellLink throws before any
                        // state changes.
                        throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
                    }

                    CellLinkManager man = CellLinkManager;

                    if (man != null)
                    {
                        // The swap must run while Link still returns the old link, so it comes
                        // before base.Link is replaced.
                        man.Swap(Link, value);
                    }

                    base.Link = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the parent that supplies the <see cref="CellLinkManager" />.
        /// </summary>
        [XmlIgnore()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICellLinkOwnerParent Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }

        /// <summary>
        /// This throws if there is no link and does nothing without a manager. A linked link adopts
        /// a managed link with the same name through the Link setter. An unlinked one orphans any
        /// managed link with its name.
        /// </summary>
        private void linkChanged()
        {
            ICellLink link = Link;
            if (link == null)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }

            CellLinkManager man = CellLinkManager;
            if (man == null)
            {
                return;
            }

            ICellLink found = man.Find(link.Name);
            if (link.Linked)
            {
                if (found != null)
                {
                    Link = found;
                }
                else
                {
                    link.Linked = true;
                }
            }
            else if (found != null)
            {
                // someone else needs to be orphaned
                found.Linked = false;
            }
        }
    }
}
