using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using System.Drawing.Drawing2D;
using A;
using GALNENIA.Overlays.Basic.Fill;

namespace GALNENIA.Overlays.Basic.PointLine
{
    class ThumbCell : IComparable<ThumbCell>
    {
        public ThumbCell(float fThumb)
        {
            m_fThick = fThumb;
        }

        public int CompareTo(ThumbCell other)
        {
            return m_fThick.CompareTo(other.m_fThick);
        }

        [System.Reflection.Obfuscation(Exclude = true)]
        public override string ToString()
        {
            return Text;
        }

        public static int Height
        {
            get { return ChartManager.TotalThumbHeight; }
        }

        public string Text
        {
            get { return string.Empty; }
        }

        [System.Reflection.Obfuscation(Exclude = true)]
        public float Thickness
        {
            get { return m_fThick; }
        }
        private float m_fThick = 1.0f;

        public static void DrawThickness(Graphics g, float fThickness,
            Rectangle rc, Color clrLine,
            Color clrBack, bool bEnabled, bool bFocus)
        {
            LineRenderer line = null;

            try
            {
                line = new LineRenderer();
                line.Color = clrLine;
                line.Thickness = fThickness;
                
                const int left = 1;

                int nY = rc.Top + rc.Height / 2;

                Canvas.FillRectangle(g, clrBack, rc, !bEnabled);
                line.DrawLine(g, rc.Left + left, nY, rc.Right - left, nY);

                if (bFocus)
                {
                    Canvas.DrawFocus(g, rc);
                }
            }
            finally
            {
                if (line != null)
                {
                    line.Dispose();
                }
            }
        }
    }

    class DashCell : ComboBoxCellData
    {
        private DashStyle m_style;
        public DashCell()
        {
        }

        public DashStyle DashStyle
        {
            get { return m_style; }
            set { m_style = value; }
        }
        
    }

    class HatchListBox : CellListBox
    {
        public HatchListBox()
        {
            m_items = new List<HatchStyleItem>();
            ItemHeight = Math.Max(HatchStyleItem.ItemHeight, ItemHeight);
        }

        private List<HatchStyleItem> m_items = new List<HatchStyleItem>();

        public HatchListBox(MarkerCell cell, int nWidth, int nHeight)
            : base(cell, nWidth, nHeight)
        {

        }

        protected override void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            int nItem = e.Index;
            if (nItem < 0 || nItem > m_items.Count) return;

            HatchStyleItem hc = m_items[nItem];
            Graphics g = e.Graphics;
            HatchStyleItem.DrawItem(g, hc.HatchStyle, e.Bounds,
                e.ForeColor, e.BackColor, e.State != DrawItemState.Disabled,
                e.State == DrawItemState.Focus);
        }

        public override void Initialize()
        {
            BeginUpdate();
            m_items.Clear();

            Array arrStyles = Enum.GetValues(typeof(HatchStyle));
            int nLength = arrStyles.Length;
            HatchStyle[] styles = new HatchStyle[nLength];
            Array.Copy(arrStyles, styles, nLength);

            for (int i = 0; i < nLength; i++)
            {
                m_items.Add(new HatchStyleItem(styles[i]));
            }

            CalcBoxHeight();
            DataSource = m_items;
            DisplayMember = ResourceStrings.Get(194);
            ValueMember = "HatchStyle";

            EndUpdate();
        }

        protected override int ItemCount
        {
            get
            {
                return m_items.Count;
            }
        }

        public override object Value
        {
            get 
            {
                return SelectedItem;
            }
            set 
            {
                HatchStyleItem item = value as HatchStyleItem;
                SelectedValue = item.HatchStyle;
            }
        }
    }

    class LineStyleForm : PluginPropertyListForm
    {
        public LineStyleForm()
        {
        }

        public LineStyleForm(PluginList list, bool bThickness)
        {
            SuspendLayout();

            PropertyItem[] arrItems;

            if (bThickness)
            {
                arrItems = new PropertyItem[3];
                arrItems[2] = new ThicknessPropertyItem(sThickness, Strings.sThickness);
            }
            else
            {
                arrItems = new PropertyItem[2];
            }

            arrItems[0] = new PluginPropertyItem(list, 0);
            arrItems[1] = new StylePropertyItem(sStyle, Strings.sStyle);

            PluginList = new FormPluginList(list, this, arrItems);
            PropertyList plist = PropertyList;
            plist.PluginList = PluginList;
            plist.AddPropertyItems(arrItems);
            Initialized = true;

            MinimumSize = new Size(300, 50);
            Size = new Size(300, 150);
            ResumeLayout(true);
            UpdateData(false);
        }

        public static readonly string sStyle = ResourceStrings.Get(2145);
        public static readonly string sThickness = ResourceStrings.Get(211);
        public static readonly string sLine = Strings.sLine;
    }
}
