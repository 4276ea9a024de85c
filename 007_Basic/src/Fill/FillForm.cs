using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Charting;
using A;

namespace GALNENIA.Overlays.Basic.Fill
{
	internal class CtrlPointTypeAdapter : CellListBox
	{
		public CtrlPointTypeAdapter()
		{
            this.m_itemList = new System.Collections.Generic.List<PointTypeItem>();
			ItemHeight = Math.Max(PointTypeItem.ItemHeight, ItemHeight);
        }

        private System.Collections.Generic.List<PointTypeItem> m_itemList = new System.Collections.Generic.List<PointTypeItem>();

		public CtrlPointTypeAdapter(PointTypeCell format, int maxFilter, int maxSize)
			: base(format, maxFilter, maxSize)
		{
		}

		protected override void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			int i = e.Index;
            if (i < 0 || i > this.m_itemList.Count)
			{
				return;
			}
			PointTypeItem info = this.m_itemList[i];
            Graphics gr = e.Graphics;
			PointTypeItem.DrawItem(gr, info.PointType, e.Bounds, e.ForeColor, e.BackColor, e.State != DrawItemState.Disabled, e.State == DrawItemState.Focus);
		}
		public override void Initialize()
		{
			BeginUpdate();
            this.m_itemList.Clear();
			Array aa = Enum.GetValues(typeof(PointType));
			int nCount = aa.Length;
			PointType[] a = new PointType[nCount];
			Array.Copy(aa, a, nCount);
			for (int i = 0; i < nCount; ++i)
			{
                this.m_itemList.Add(new PointTypeItem(a[i]));
            }
            this.m_itemList.Sort();
            CalcBoxHeight();
            DataSource = this.m_itemList;
			DisplayMember = "DisplayText";
			ValueMember = "PointType";
			EndUpdate();
        }
        protected override int ItemCount
        {
            get { return this.m_itemList.Count; }
        }

		public override object Value
		{
			get
			{
				return SelectedItem;
			}
			set
			{
				MarkerCellData info = value as MarkerCellData;
				SelectedValue = info.PointType;
			}
		}
    }
}
