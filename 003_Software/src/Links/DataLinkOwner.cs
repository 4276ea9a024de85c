/*
 * Wraps an IDataLink and ties it to an owner parent, taking its DataLinkManager from that parent
 * when one is set. Assigning Link reparents a DataLink to this owner, rejects other link types and
 * lets the manager swap the old registration for the new one. ResolveLink matches the held link by
 * name against the manager's links.
 */
namespace CydaRo.SDK.Links
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable]
    public sealed class DataLinkOwner : WrappedDataLink
    {
        private IDataLinkOwnerParent m_parent;

        public DataLinkOwner()
        {
        }

        public DataLinkOwner(IDataLinkOwnerParent parent)
        {
            this.m_parent = parent;
            // Goes through the Link setter, so the new link is reparented and swapped in the
            // manager.
            this.Link = new DataLink(this);
        }

        [OnDeserialized]
        private void DataLinkOwner_OnDeserialized(StreamingContext context)
        {
            // A deserialized owner must carry its link, and one without a link is rejected as
            // invalid.
            if (this.Link == null)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        public override DataLinkManager DataLinkManager
        {
            get
            {
                // Falls back to the base manager when no parent is set.
                return ((this.m_parent != null) ? this.m_parent.DataLinkManager : base.DataLinkManager);
            }
        }

        public override IDataLink Link
        {
            get
            {
                return base.Link;
            }
            set
            {
                if (base.Link != value)
                {
                    DataLink link = value as DataLink;
                    if (link != null)
                    {
                        link.Parent = this;
                    }
                    else if (value != null)
                    {
                        // Only DataLink instances or null are accepted.
                        throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
                    }
                    DataLinkManager dataLinkManager = this.DataLinkManager;
                    if (dataLinkManager != null)
                    {
                        // Runs before base.Link changes, so Swap receives the current link as the
                        // old one.
                        dataLinkManager.Swap(this.Link, value);
                    }
                    base.Link = value;
                }
            }
        }

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDataLinkOwnerParent Parent
        {
            get
            {
                return this.m_parent;
            }
            set
            {
                this.m_parent = value;
            }
        }

        private void ResolveLink()
        {
            IDataLink link = this.Link;
            if (link == null)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
            DataLinkManager dataLinkManager = this.DataLinkManager;
            if (dataLinkManager != null)
            {
                IDataLink found = dataLinkManager.Find(link.Name);
                // A linked link adopts the manager's link of the same name and so shares it; an
                // unlinked one marks any managed link of the same name as not linked.
                if (link.Linked)
                {
                    if (found != null)
                    {
                        this.Link = found;
                    }
                    else
                    {
                        link.Linked = true;
                    }
                }
                else if (found != null)
                {
                    found.Linked = false;
                }
            }
        }
    }
}
