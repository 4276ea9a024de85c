using System;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// A property row that edits an interval property and, optionally, the link it follows.
    /// </summary>
    public class IntervalPropertyItem : PropertyItem
    {
        public IntervalPropertyItem(string sProperty, string sLinkProperty, string sName, CellStyle style)
            : base(String.Empty, sName, String.Empty)
        {
            Cell = new IntervalCell(style);

            m_sProperty = sProperty;
            m_sLinkProperty = sLinkProperty;
        }

        public Interval Interval
        {
            get { return PSReflection.GetProperty<Interval>(ParentObject, m_sProperty); }
            set { PSReflection.SetProperty<Interval>(ParentObject, m_sProperty, value); }
        }

        public IntervalCell IntervalCell
        {
            get { return Cell as IntervalCell; }
        }

        public IntervalCellData IntervalData
        {
            get { return CellData as IntervalCellData; }
        }

        public IDataLink IntervalLink
        {
            get { return !String.IsNullOrEmpty(m_sLinkProperty) ? PSReflection.GetProperty<IDataLink>(ParentObject, m_sLinkProperty) : null; }
            set
            {
                if (!String.IsNullOrEmpty(m_sLinkProperty))
                    PSReflection.SetProperty<IDataLink>(ParentObject, m_sLinkProperty, value);
            }
        }

        public override void OnParse()
        {
            UpdateData(true);
        }

        public override void UpdateData(bool bSave)
        {
            IntervalCellData data = IntervalData;
            if (data != null)
            {
                if (bSave)
                {
                    Interval = data.Interval;
                    IntervalLink = data.DataLink;
                }
                else
                {
                    data.Interval = Interval;
                    data.DataLink = IntervalLink;
                    Invalidate(false);
                }
            }
        }

        private string m_sProperty = String.Empty;
        private string m_sLinkProperty = String.Empty;
    }
}
