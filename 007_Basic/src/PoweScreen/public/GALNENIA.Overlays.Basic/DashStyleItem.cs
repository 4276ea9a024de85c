using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using A;

namespace GALNENIA.Overlays.Basic
{
    class DashStyleItem : IComparable<DashStyleItem>
    {
        public DashStyleItem(DashStyle dashStyle)
        {
            m_dashStyle = dashStyle;
        }

        #region public methods
        public static void DrawDashStyle(Graphics g, DashStyle dashStyle, Rectangle r, Color lineColor, Color backColor, bool bDrawButton, bool bHasFocus)
        {
            LineRenderer lr = null;

            try
            {
                lr = new LineRenderer();
                lr.Color = lineColor;
                lr.DashStyle = dashStyle;
                int iMiddle = r.Top + (r.Height / 2);
                int iEdge = 1;
                Canvas.FillRectangle(g, backColor, r, !bDrawButton);
                lr.DrawLine(g, r.Left + iEdge, iMiddle, r.Right - iEdge, iMiddle);
                if (bHasFocus)
                {
                    Canvas.DrawFocus(g, r);
                }
            }
            finally
            {
                if (lr != null)
                {
                    lr.Dispose();
                    lr = null;
                }
            }
        }
        #endregion

        #region IComparable
        public int CompareTo(DashStyleItem other)
        {
            return m_dashStyle.CompareTo(other.m_dashStyle);
        }
        #endregion

        #region public properties
        [System.Reflection.Obfuscation(Exclude=true)]
        public override string ToString()
        {
            return DisplayName;
        }
        #endregion

        #region public static properties
        [System.Reflection.Obfuscation(Exclude = true)]
        public DashStyle DashStyle
        {
            get
            {
                return m_dashStyle;
            }
        }
        /// <summary>
        /// Height of the one DashStyle
        /// </summary>
        public static int Height
        {
            get
            {
                return ChartManager.TotalThumbHeight;
            }
        }
        #endregion

        #region public instance properties
        public string DisplayName
        {
            get
            {
                return String.Empty;
            }
        }
        #endregion

        #region private members
        private DashStyle m_dashStyle;
        #endregion
    }
}
