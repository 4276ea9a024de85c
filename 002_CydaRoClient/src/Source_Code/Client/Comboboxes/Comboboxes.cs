using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK;
using CydaRo.Client.Controls;

namespace A
{
    public class OverlayListBox : CellListBox
	{
        #region Fields

        private List<OverlayTextValue> m_list = new List<OverlayTextValue>();

        #endregion

        //

		#region Constructors
		/// <summary>
		/// Initialize a new instance of the <see cref="OverlayListBox"/> class.
		/// </summary>
        public OverlayListBox()
		{ }

        public OverlayListBox(OverlayComboBoxCell outer, int defaultWidth, int maxItems)
			: base(outer, defaultWidth, maxItems)
		{ }
		#endregion
		//

		#region Overrides

		#region ComboBox Members
		protected override void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			int nItemIndex = e.Index;
			if (nItemIndex < 0 || nItemIndex > m_list.Count)
			{ return; }
            OverlayTextValue item = m_list[nItemIndex];
			Graphics g = e.Graphics;
			ComboBoxItem.DrawItem(g, item.Text, e.Bounds, e.Font, e.ForeColor, e.BackColor,
				e.State != DrawItemState.Disabled, e.State == DrawItemState.Focus);
		}

		protected override int ItemCount
		{ get { return m_list.Count; } }
        #endregion

        //

        #region CellComboBox Members

        private OverlayCollection ChartOverlays
        {
            get
            {
                OverlayComboBoxCell pcgd = Cell as OverlayComboBoxCell;
                CydaRo.Client.IOverlayOwner cr = pcgd.ParentControl as CydaRo.Client.IOverlayOwner;
                return cr.Overlays;
            }
        }
        #endregion

        //

        #region ICellComboBox Members

        /// <summary>
		/// 	<para>
		/// Retrieves or sets the value of this <see cref="OverlayListBox"/>.
		/// </para>
		/// </summary>
		/// <value>
		/// The value of this <see cref="OverlayListBox"/>.
		/// </value>
		public override object Value
		{
            get { return SelectedItem; }
			set
			{
                OverlayCellData vi = value as OverlayCellData;
                CydaRo.SDK.Plugins.Overlay o = vi.Overlay;
                if (o != null)
                {
                    SelectedValue = o;
                }
			}
		}
		#endregion

		#endregion

		#region Functions

		/// <summary>
		/// Called to initialize this <see cref="OverlayListBox"/> based on the
		/// <see cref="Cell.ParentControl"/> value.
		/// </summary>
		public override void Initialize()
		{
            OverlayComboBoxCell pcgd = Cell as OverlayComboBoxCell;
            OverlayCollection ocl = ChartOverlays;

			BeginUpdate();
            m_list.Clear();

			bool useCaption = pcgd.UseCaption;
			foreach (Overlay o in ocl)
			{
				if (o.Enabled)
				{
                    string strText = o.GetLabel(useCaption);
                    m_list.Add(new OverlayTextValue(strText, o));
				}
			}

			if (Sortable)
			{
                m_list.Sort();
			}
			CalcBoxHeight();
            DataSource = m_list;

            DisplayMember = DK.A(1496);
            ValueMember = DK.A(8625);

			EndUpdate();
		}

		#endregion
	}
}
