using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Controls;

namespace A
{
    /// <summary>
    /// Cell list box for choosing a line thickness.
    /// </summary>
    internal class LineThicknessListBox : CellListBox
    {
        private List<TW> m_items = new List<TW>();

        public LineThicknessListBox()
        {
            this.m_items = new List<TW>();
            this.ItemHeight = Math.Max(TW.A, this.ItemHeight);
        }

        public LineThicknessListBox(DX cell, int column, int row) : base(cell, column, row)
        { }

        protected override void A(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            if (index < 0 || index > this.m_items.Count) { return; }
            TW item = this.m_items[index];
            Graphics graphics = e.Graphics;
            TW.A(graphics, item.Thickness, e.Bounds, e.ForeColor, e.BackColor, !(e.State == DrawItemState.Disabled), e.State == DrawItemState.Focus);
        }

        public override void Initialize()
        {
            this.BeginUpdate();
            this.m_items.Clear();
            m_items.Add(new TW(1F));
            m_items.Add(new TW(2F));
            m_items.Add(new TW(3F));
            m_items.Add(new TW(4F));
            m_items.Add(new TW(5F));
            this.D();
            this.DataSource = this.m_items;
            this.DisplayMember = ResourceStrings.Get(194);
            this.ValueMember = ResourceStrings.Get(211);
            this.EndUpdate();
        }

        protected override int B { get {
            return m_items.Count; } }

        public override object Value {
            get { return this.SelectedItem; }
            set { WV data = value as WV; this.SelectedValue = data.OH; } }

    }
}
