using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Charting;

namespace GALNENIA.Overlays.Basic.Fill
{
	internal class CtrlPointTypeAdapter : CellListBox
	{
		public CtrlPointTypeAdapter()
		{
            this.m_itemList = new System.Collections.Generic.List<PointTypeDisplayInfo>();
			ItemHeight = Math.Max(PointTypeDisplayInfo.Height, ItemHeight);
        }

        private System.Collections.Generic.List<PointTypeDisplayInfo> m_itemList = new System.Collections.Generic.List<PointTypeDisplayInfo>();

		public CtrlPointTypeAdapter(CellFormat format, int maxFilter, int maxSize)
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
			PointTypeDisplayInfo info = this.m_itemList[i];
            Graphics gr = e.Graphics;
			PointTypeDisplayInfo.Draw(gr, info.PointType, e.Bounds, e.ForeColor, e.BackColor, e.State != DrawItemState.Disabled, e.State == DrawItemState.Focus);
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
                this.m_itemList.Add(new PointTypeDisplayInfo(a[i]));
            }
            this.m_itemList.Sort();
            Fill();
            DataSource = this.m_itemList;
			DisplayMember = PointTypeDisplayInfo.m_strDisplay;
			ValueMember = PointTypeDisplayInfo.m_strValue;
			EndUpdate();
        }
        protected override int Count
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
				FlagDisplayInfo info = value as FlagDisplayInfo;
				SelectedValue = info.Value;
			}
		}
    }
}
