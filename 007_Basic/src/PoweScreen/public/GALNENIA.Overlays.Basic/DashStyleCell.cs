using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Drawing;
using GALNENIA.Overlays.Basic.PointLine;
using A;

namespace GALNENIA.Overlays.Basic
{
    class DashStyleCell : ComboBoxCell
    {
        #region private data
        private bool m_bIncludeNormal;
        #endregion

        #region Constructors
        public DashStyleCell()
        {
        }

        public DashStyleCell(bool includeNormal)
        {
            IncludeNormal = includeNormal;
        }

        public DashStyleCell(CellStyle style) : base(style)
        {
        }
        #endregion

        #region Draw
        public override void DrawItem(CydaRo.SDK.Plugins.CellDraw cellDraw)
        {
            Graphics g = cellDraw.Graphics;
            DashCell cellData = CellData;
            Rectangle r = cellDraw.CellBounds;
            DashStyleItem.DrawDashStyle(g, cellData.DashStyle, r, cellDraw.ActiveTextColor, cellDraw.ActiveBackColor, cellDraw.Enabled && Enabled, cellDraw.Focused);
        }
        #endregion

        #region CreateData
        public override ObjectInstanceData CreateData()
        {
            return new DashCell();
        }
        #endregion

        #region CreateDropDown
        public override IDropDownControl CreateDropDown()
        {
            int iWidth = _dropCellRect.Width;
            int iHeight = _dropCellRect.Height;
            DashStyleListBox listBox = new DashStyleListBox(this, iWidth, iHeight);
            return listBox;
        }
        #endregion

        #region Edit
        protected override bool OnLaunchDropDown()
        {
            DashCell cellData = CellData;
            ComboBoxEditor textEditor = new ComboBoxEditor(this);

            DashStyleItem item = textEditor.EditValue(Parent as IServiceProvider, cellData) as DashStyleItem;
            if (item != null && cellData.DashStyle != item.DashStyle)
            {
                cellData.DashStyle = item.DashStyle;
                Changed();
                return true;
            }
            return false;
        }
        #endregion

        #region Public properties
        public bool IncludeNormal
        {
            get
            {
                return m_bIncludeNormal;
            }
            set
            {
                m_bIncludeNormal = value;
            }
        }

        public DashCell CellData
        {
            get { return Data as DashCell; }
        }
        #endregion
    }
}
