namespace A
{
    using CydaRo.SDK.Controls;
    using GALNENIA.Overlays.Basic;
    using GALNENIA.Overlays.Basic.PointLine;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// List box for choosing a dash style.
    /// </summary>
    internal class DashStyleListBox : CellListBox
    {
        private List<DashStyleItem> m_items = new List<DashStyleItem>();

        public DashStyleListBox()
        {
            this.m_items = new List<DashStyleItem>();
            this.ItemHeight = Math.Max(DashStyleItem.Height, this.ItemHeight);
        }

        public DashStyleListBox(DashStyleCell cell, int width, int height)
            : base(cell, width, height)
        {
        }

        /// <summary>
        /// Draws a dash style item.
        /// </summary>
        /// <param name="sender">The <see langword="object" /> where the event handler is attached.</param>
        /// <param name="e">An <see cref="T:System.Windows.Forms.DrawItemEventArgs" /> containing event data.</param>
        protected override void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            int nIndex = e.Index;
            if (nIndex < 0 || nIndex >= this.m_items.Count)
            {
                return;
            }
            var item = m_items[nIndex];
            DashStyleItem.DrawDashStyle(e.Graphics, item.DashStyle, e.Bounds, e.ForeColor, e.BackColor, !(e.State == DrawItemState.Disabled), e.State == DrawItemState.Focus);
        }

        public override void Initialize()
        {
            DashStyleCell data = base.Cell as DashStyleCell;
            bool allNone = data.IncludeNormal;
            BeginUpdate();
            this.m_items.Clear();
            var dashStyles = (DashStyle[])Enum.GetValues(typeof(DashStyle));
            foreach (var dashStyle in dashStyles)
            {
                if (allNone || dashStyle != DashStyle.Custom)
                {
                    this.m_items.Add(new DashStyleItem(dashStyle));
                }
            }
            this.m_items.Sort();

            CalcBoxHeight();
            this.DataSource = this.m_items;
            this.DisplayMember = ResourceStrings.Get(194);
            this.ValueMember = ResourceStrings.Get(2145);
            EndUpdate();
        }

        protected override int ItemCount
        {
            get { return this.m_items.Count; }
        }

        public override object Value
        {
            get { return this.SelectedItem; }
            set
            {
                var item = value as DashCell;
                this.SelectedValue = item.DashStyle;
            }
        }
    }
}
