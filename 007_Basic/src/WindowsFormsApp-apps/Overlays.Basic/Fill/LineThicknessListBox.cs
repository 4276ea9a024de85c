using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using GALNENIA.Overlays.Basic.Common;
using GALNENIA.Overlays.Basic.PointLine;

namespace A
{
    /// <summary>
    /// Cell list box for choosing a line thickness.
    /// </summary>
    internal class LineThicknessListBox : CellListBox
    {
        private List<ThumbCell> m_items = new List<ThumbCell>();

        public LineThicknessListBox()
        {
            this.m_items = new List<ThumbCell>();
            this.ItemHeight = Math.Max(ThumbCell.Height, this.ItemHeight);
        }

        public LineThicknessListBox(LineThicknessCell cell, int column, int row) : base(cell, column, row)
        { }

        protected override void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            if (index < 0 || index > this.m_items.Count) { return; }
            ThumbCell item = this.m_items[index];
            Graphics graphics = e.Graphics;
            ThumbCell.DrawThickness(graphics, item.Thickness, e.Bounds, e.ForeColor, e.BackColor, !(e.State == DrawItemState.Disabled), e.State == DrawItemState.Focus);
        }

        public override void Initialize()
        {
            this.BeginUpdate();
            this.m_items.Clear();
            m_items.Add(new ThumbCell(1F));
            m_items.Add(new ThumbCell(2F));
            m_items.Add(new ThumbCell(3F));
            m_items.Add(new ThumbCell(4F));
            m_items.Add(new ThumbCell(5F));
            this.CalcBoxHeight();
            this.DataSource = this.m_items;
            this.DisplayMember = ResourceStrings.Get(194);
            this.ValueMember = ResourceStrings.Get(211);
            this.EndUpdate();
        }

        protected override int ItemCount { get {
            return m_items.Count; } }

        public override object Value {
            get { return this.SelectedItem; }
            set { MultiplierCellData data = value as MultiplierCellData; this.SelectedValue = data.Multiplier; } }

    }
}
