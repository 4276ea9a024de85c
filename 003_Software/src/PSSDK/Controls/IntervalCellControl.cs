/*
 * Binds an IntervalCell to an interval and a data link that live as named properties on a separate
 * parent object, reached through PSReflection. The caller sets ParentObject and the property
 * names, then calls UpdateData. With bSave false, UpdateData copies the parent's values into the
 * cell's IntervalCellData and repaints. With bSave true, it hands the cell its previous values
 * through UpdateInterval and writes the data back to the parent when that call returns true. The
 * control enables itself only while there is a non-empty interval or a link.
 */
namespace CydaRo.SDK.Controls
{
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Links;
    using CydaRo.SDK.Plugins;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class IntervalCellControl : CellControl
    {
        /// <summary>
        /// Object whose properties are read and written by name; it is set through ParentObject,
        /// which refuses null.
        /// </summary>
        private object m_baseObject;
        /// <summary>
        /// Names of properties on m_baseObject, each starting empty; an empty name makes the
        /// matching accessor return null or Interval.Empty and ignore writes.
        /// </summary>
        private string m_sDataLinkProperty;
        private string m_sIntervalLinkProperty;
        private string m_sIntervalProperty;

        public IntervalCellControl()
        {
            m_sDataLinkProperty = string.Empty;
            m_sIntervalLinkProperty = string.Empty;
            m_sIntervalProperty = string.Empty;
            // The cell is created before Init() is called; both constructors follow the same order
            // and differ only in the style passed to IntervalCell.
            m_cell = new IntervalCell();
            Init();
        }

        public IntervalCellControl(CellStyle style)
        {
            m_sDataLinkProperty = string.Empty;
            m_sIntervalLinkProperty = string.Empty;
            m_sIntervalProperty = string.Empty;
            m_cell = new IntervalCell(style);
            Init();
        }

        /// <summary>
        /// Read-only view of the link named by DataLinkProperty; UpdateData reads IntervalLink, not
        /// this property.
        /// </summary>
        public IDataLink DataLink
        {
            get
            {
                if (!string.IsNullOrEmpty(m_sDataLinkProperty))
                {
                    return PSReflection.GetProperty<IDataLink>(m_baseObject, m_sDataLinkProperty);
                }
                return null;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public string DataLinkProperty
        {
            get
            {
                return m_sDataLinkProperty;
            }
            set
            {
                // Unlike IntervalLinkProperty, a null or empty name is rejected with
                // InvalidString, so once set this name cannot be cleared.
                if (string.IsNullOrEmpty(value))
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidString);
                }
                m_sDataLinkProperty = value;
            }
        }

        /// <summary>
        /// Forwards to the IntervalCell; reads false and ignores writes when m_cell is not an
        /// IntervalCell.
        /// </summary>
        public bool DefaultLinkOnly
        {
            get
            {
                IntervalCell intervalCell = this.IntervalCell;
                return ((intervalCell != null) && intervalCell.DefaultLinkOnly);
            }
            set
            {
                IntervalCell intervalCell = this.IntervalCell;
                if (intervalCell != null)
                {
                    intervalCell.DefaultLinkOnly = value;
                }
            }
        }

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Interval Interval
        {
            get
            {
                if (!string.IsNullOrEmpty(m_sIntervalProperty))
                {
                    return PSReflection.GetProperty<Interval>(m_baseObject, m_sIntervalProperty);
                }
                return Interval.Empty;
            }
            // Writes are dropped silently while IntervalProperty is empty.
            set
            {
                if (!string.IsNullOrEmpty(m_sIntervalProperty))
                {
                    PSReflection.SetProperty<Interval>(m_baseObject, m_sIntervalProperty, value);
                }
            }
        }

        public IntervalCell IntervalCell
        {
            get
            {
                return (m_cell as IntervalCell);
            }
        }

        public IntervalCellData IntervalData
        {
            get
            {
                return (m_cell.Data as IntervalCellData);
            }
        }

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDataLink IntervalLink
        {
            get
            {
                if (!string.IsNullOrEmpty(m_sIntervalLinkProperty))
                {
                    return PSReflection.GetProperty<IDataLink>(m_baseObject, m_sIntervalLinkProperty);
                }
                return null;
            }
            set
            {
                if (!string.IsNullOrEmpty(m_sIntervalLinkProperty))
                {
                    PSReflection.SetProperty<IDataLink>(m_baseObject, m_sIntervalLinkProperty, value);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore, Browsable(false)]
        public string IntervalLinkProperty
        {
            get
            {
                return m_sIntervalLinkProperty;
            }
            set
            {
                // Accepts any string, including empty, which disconnects IntervalLink from the
                // parent object.
                m_sIntervalLinkProperty = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public string IntervalProperty
        {
            get
            {
                return m_sIntervalProperty;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidString);
                }
                m_sIntervalProperty = value;
            }
        }

        /// <summary>
        /// Same forwarding as DefaultLinkOnly: false and no effect without an IntervalCell.
        /// </summary>
        public bool NoLinks
        {
            get
            {
                IntervalCell intervalCell = this.IntervalCell;
                return ((intervalCell != null) && intervalCell.NoLinks);
            }
            set
            {
                IntervalCell intervalCell = this.IntervalCell;
                if (intervalCell != null)
                {
                    intervalCell.NoLinks = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore, Browsable(false)]
        public object ParentObject
        {
            get
            {
                return m_baseObject;
            }
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
                }
                m_baseObject = value;
            }
        }

        /// <summary>
        /// Text parsing is not supported; every call throws PSSDKException with NotSupported.
        /// </summary>
        public void ParseInterval(string sText)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public void UpdateData(bool bSave, DataLinkManager linkManager)
        {
            // Starts false so that, if anything below throws before the state is worked out, the
            // finally block leaves the control disabled.
            bool enabled = false;
            try
            {
                IntervalCellData data = m_cell.Data as IntervalCellData;
                data.LinkManager = linkManager;
                Interval interval = this.Interval;
                IDataLink intervalLink = this.IntervalLink;
                // Example: an empty interval with a link still enables the control, while an empty
                // interval with no link disables it.
                enabled = !interval.IsEmpty || (intervalLink != null);
                if (bSave)
                {
                    IntervalCell cell = m_cell as IntervalCell;
                    // Keeps the cell's previous interval and link so UpdateInterval receives them
                    // after data has taken the parent's values.
                    Interval a = data.Interval;
                    IDataLink dataLink = data.DataLink;
                    data.Interval = interval;
                    data.DataLink = intervalLink;
                    // Only when UpdateInterval returns true are the values then held in data
                    // written back to the parent object; otherwise nothing is written back.
                    if (cell.UpdateInterval(a, dataLink))
                    {
                        this.Interval = data.Interval;
                        this.IntervalLink = data.DataLink;
                    }
                }
                else
                {
                    // Load path: the parent's values replace the cell data and the control
                    // repaints, with nothing written back.
                    data.Interval = interval;
                    data.DataLink = intervalLink;
                    Invalidate();
                }
            }
            finally
            {
                // Runs even when an exception propagates, so Enabled always ends up with the last
                // value computed.
                this.Enabled = enabled;
            }
        }
    }
}
