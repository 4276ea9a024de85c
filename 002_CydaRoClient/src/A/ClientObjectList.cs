using System.Collections.Generic;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// Drop-down list of the named objects a <see cref="ClientObjectCombo"/> offers.
	/// </summary>
	public class ClientObjectList : CellListBox
	{
		private List<FirstClassTextValue> m_items = new List<FirstClassTextValue>();

		public ClientObjectList(ClientObjectCombo cell, int nItemWidth, int nItemHeight)
			: base(cell, nItemWidth, nItemHeight)
		{
		}

		protected override void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			int nIndex = e.Index;
			if (nIndex < 0 || nIndex >= m_items.Count)
				return;

			ComboBoxItem.DrawItem(e.Graphics, m_items[nIndex].Text, e.Bounds, e.Font, e.ForeColor, e.BackColor,
				e.State != DrawItemState.Disabled, e.State == DrawItemState.Focus);
		}

		private void Add(INamedObject o)
		{
			NamedObject no = o as NamedObject;
			if (no != null)
				m_items.Add(new FirstClassTextValue(no.Name, no));
		}

		public override void Initialize()
		{
			BeginUpdate();
			m_items.Clear();

			ClientObjectCombo cell = Cell as ClientObjectCombo;
			IObjectLibrary library = PSSDK.ObjectLibrary;
			if (cell != null && library != null)
				library.ForEachObject(cell.ObjectType, false, Add);

			if (Sortable)
				m_items.Sort();

			CalcBoxHeight();
			DataSource = m_items;
			DisplayMember = "Text";
			EndUpdate();
		}

		protected override int ItemCount
		{
			get { return m_items.Count; }
		}

		public override object Value
		{
			get { return SelectedItem; }
			set
			{
				ClientObjectData data = value as ClientObjectData;
				object o = (data != null) ? data.TextValueInput : null;
				int nCount = m_items.Count;
				for (int i = 0; i < nCount; i++)
				{
					if (m_items[i].Object == o)
					{
						SelectedIndex = i;
						return;
					}
				}
				if (nCount > 0)
					SelectedIndex = 0;
			}
		}
	}
}
