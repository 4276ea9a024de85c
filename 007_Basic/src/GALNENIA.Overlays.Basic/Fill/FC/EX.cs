namespace A
{
    using CydaRo.SDK.Controls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// List box for choosing a dash style.
    /// </summary>
    internal class EX : CellListBox
    {
        private List<OV> m_items = new List<OV>();

        public EX()
        {
            this.m_items = new List<OV>();
            this.ItemHeight = Math.Max(OV.A, this.ItemHeight);
        }

        public EX(RV cell, int width, int height)
            : base(cell, width, height)
        {
        }

        /// <summary>
        /// Draws a dash style item.
        /// </summary>
        /// <param name="sender">The <see langword="object" /> where the event handler is attached.</param>
        /// <param name="e">An <see cref="T:System.Windows.Forms.DrawItemEventArgs" /> containing event data.</param>
        protected override void A(object sender, DrawItemEventArgs e)
        {
            int nIndex = e.Index;
            if (nIndex < 0 || nIndex >= this.m_items.Count)
            {
                return;
            }
            var item = m_items[nIndex];
            OV.A(e.Graphics, item.DashStyle, e.Bounds, e.ForeColor, e.BackColor, !(e.State == DrawItemState.Disabled), e.State == DrawItemState.Focus);
        }

        public override void Initialize()
        {
            RV data = base.Cell as RV;
            bool allNone = data.OH;
            BeginUpdate();
            this.m_items.Clear();
            var dashStyles = (DashStyle[])Enum.GetValues(typeof(DashStyle));
            foreach (var dashStyle in dashStyles)
            {
                if (allNone || dashStyle != DashStyle.Custom)
                {
                    this.m_items.Add(new OV(dashStyle));
                }
            }
            this.m_items.Sort();

            D();
            this.DataSource = this.m_items;
            this.DisplayMember = MX.A(194);
            this.ValueMember = MX.A(2145);
            EndUpdate();
        }

        protected override int B
        {
            get { return this.m_items.Count; }
        }

        public override object Value
        {
            get { return this.SelectedItem; }
            set
            {
                var item = value as UW;
                this.SelectedValue = item.OH;
            }
        }
    }
}
