namespace CydaRo.Client.Utilities
{
	using System;
	using System.Collections.Generic;
	#region Imports
	using System.Drawing;
	#endregion



	///<summary>
	/// A list box that offers the inputs allowed for a cell.
	///</summary>
	public class InputListBox : CydaRo.SDK.Controls.CellListBox
	{




		private List<CydaRo.Client.Objects.SelectableTextValue> cachedList = new List<CydaRo.Client.Objects.SelectableTextValue>();




		public InputListBox() : base() { }



		public InputListBox(CydaRo.Client.Controls.InputComboBoxCell i, int j, int p) : base(i, j, p) { }




		protected override void OnDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{


			int nIndex = e.Index;


			if(nIndex < 0 || nIndex >= this.cachedList.Count)
				return;


			CydaRo.Client.Objects.SelectableTextValue ps = this.cachedList[nIndex];

			Graphics gr = e.Graphics;


			SDK.Controls.ComboBoxItem.DrawItem(gr,
												ps.Text,
												e.Bounds,
												e.Font,
												e.ForeColor,
												e.BackColor,
												e.State != System.Windows.Forms.DrawItemState.Disabled,
												e.State == System.Windows.Forms.DrawItemState.Focus);
		}




		protected void Add(SDK.Objects.IInput input)
		{


			this.cachedList.Add(new CydaRo.Client.Objects.SelectableTextValue(input.InputName, input));
		}



		private void LoadInputs()
		{


			CydaRo.Client.Controls.InputComboBoxCell ng = this.Cell as CydaRo.Client.Controls.InputComboBoxCell;
			CydaRo.Client.IInputOwner key = ng.Owner;


			if(key == null)
				return;


			CydaRo.Client.Objects.InputManager im = key.InputManager as CydaRo.Client.Objects.InputManager;


			if(im == null)
				return;


			SDK.PSList<SDK.Objects.IInput> inputs = im.Inputs;


			if(inputs == null)
				return;


			SDK.TypeStyles ts = key.InputStyles;


			int nCount = inputs.Count;


			for(int i = 0; i < nCount; i++)
			{


				SDK.Objects.IInput input = inputs[i] as CydaRo.Client.Objects.Input;


				if(ts.IsStyleAllowed(input.InputStyles.Allowed))
					Add(input);
			}


		}




		public override void Initialize()
		{


			this.BeginUpdate();


			this.cachedList.Clear();


			LoadInputs();


			if(this.Sortable)
				this.cachedList.Sort();


			CalcBoxHeight();


			this.DataSource = this.cachedList;


			this.DisplayMember = A.DK.A(1496);
			this.ValueMember = A.DK.A(1582);


			this.EndUpdate();
		}




		protected override int ItemCount
		{


			get
			{


				return this.cachedList.Count;
			}
		}




		public override object Value
		{


			get
			{

				return this.SelectedItem;
			}

			set
			{


				CydaRo.Client.Controls.InputCellData uds = value as CydaRo.Client.Controls.InputCellData;


				CydaRo.SDK.Objects.IInput input = uds != null ? uds.Input : null;


				if(input != null)
				this.SelectedValue = uds.Input;

				else if(ItemCount > 0)
					this.SelectedIndex = 0;
			}
		}
	}
}
