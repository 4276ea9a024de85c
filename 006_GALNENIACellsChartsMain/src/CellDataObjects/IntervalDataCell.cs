using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using App.Interop;

namespace GALNENIA.Cells.Charts
{
    /// <summary>
    /// IntervalCell data object class.
    /// </summary>
    public class IntervalDataCell : FocusAwareControlHost
    {
        #region FIELDS

        private IDataLink m_dataLink = null;
        private DataLinkManager m_linkManager = null;
        private int m_nIndex = 0;

        #endregion //- FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor.
        /// </summary>
        public IntervalDataCell() :
            base(new IntervalCellControl())
        {
            this.Initialize();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="style">CellStyle.</param>
        public IntervalDataCell(CellStyle style) :
            base(new IntervalCellControl(style))
        {
            this.Initialize();
        }

        private void Initialize()
        {
            IntervalCellControl icc = this.Control as IntervalCellControl;
            icc.ParentObject = this;
            icc.DataLinkProperty = PropertyName.DataLink;
            icc.IntervalProperty = PropertyName.Interval;
            icc.IntervalLinkProperty = PropertyName.IntervalLink;
        }

        #endregion CONSTRUCTORS

        #region PROPERTIES

        /// <summary>
        /// Gets the data link reference.
        /// </summary>
        [Browsable(false), XmlIgnore, System.Reflection.Obfuscation(Exclude = true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDataLink DataLink
        {
            get
            {
                return m_dataLink;
            }
            set
            {
                m_dataLink = value;
                UpdateData(false);
            }
        }

        /// <summary>
        /// Gets or sets the index to the interval in the IntervalArray of the DataLink this cell represents.
        /// </summary>
        [Browsable(false), XmlIgnore, System.Reflection.Obfuscation(Exclude = true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            get
            {
                return m_nIndex;
            }
            set
            {
                m_nIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the interval of the DataLink at the index.
        /// </summary>
        [Browsable(false), XmlIgnore, System.Reflection.Obfuscation(Exclude = true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Interval Interval
        {
            get
            {
                if (m_dataLink != null && m_dataLink.IntervalCount > 0)
                {
                    return m_dataLink.GetInterval(m_nIndex, true);
                }
                return Interval.Empty;
            }
            set
            {
                if (m_dataLink != null && m_dataLink.IntervalCount > 0)
                {
                    m_dataLink.SetInterval(m_nIndex, value);
                }
            }
        }

        /// <summary>
        /// Gets an IntervalCell instance.
        /// </summary>
        public IntervalCell IntervalCell
        {
            get
            {
                return ICC.IntervalCell;
            }
        }

        /// <summary>
        /// Gets the IntervalCellControl instance.
        /// </summary>
        public IntervalCellControl ICC
        {
            get
            {
                return this.Control as IntervalCellControl;
            }
        }

        /// <summary>
        /// Gets or sets the Interval Link.
        /// </summary>
        [Browsable(false), XmlIgnore, System.Reflection.Obfuscation(Exclude = true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDataLink IntervalLink
        {
            get
            {
                if (m_dataLink != null && m_dataLink.IntervalCount > 0)
                {
                    return m_dataLink.GetIntervalLink(m_nIndex);
                }
                return null;
            }
            set
            {
                if (m_dataLink != null && m_dataLink.IntervalCount > 0)
                {
                    m_dataLink.SetIntervalLink(m_nIndex, value);
                }
            }
        }

        /// <summary>
        /// Get or sets the DataLinkManager.
        /// </summary>
        [Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataLinkManager DataLinkManager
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

        #endregion PROPERTIES

        #region METHODS
        /// <summary>
        /// Parses an interval.
        /// </summary>
        /// <param name="sInterval">An interval to parse.</param>
        public void InsertInterval(string sInterval)
        {
            IntervalCellControl icc = this.Control as IntervalCellControl;
            icc.ParseInterval(sInterval);              
        }

        /// <summary>
        /// Updates the control's data and takes over its enabled state.
        /// </summary>
        /// <param name="bForce">Whether to force the update.</param>
        public void UpdateData(bool bForce)
        {
            IntervalCellControl icc = this.Control as IntervalCellControl;
            icc.UpdateData(bForce, m_linkManager);
            this.Enabled = icc.Enabled;
        }

        #endregion METHODS
    }
}
