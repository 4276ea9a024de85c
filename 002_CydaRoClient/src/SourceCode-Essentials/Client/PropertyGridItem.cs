using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.Client;
using CydaRo.Client.Controls;

namespace A
{
	public class InputPropertyItem : PropertyItem
	{
		#region Constructors
// ReSharper disable RedundantNameQualifier
		public InputPropertyItem(IInputOwner pgi, string name) : this(pgi, name, string.Empty, string.Empty)
// ReSharper restore RedundantNameQualifier
		{
		}
// ReSharper disable RedundantNameQualifier
		public InputPropertyItem(IInputOwner pgi, string name, string alignment) : this(pgi, name, alignment, string.Empty)
// ReSharper restore RedundantNameQualifier
		{
		}
// ReSharper disable RedundantNameQualifier
		public InputPropertyItem(IInputOwner pgi, string name, string alignment, string controlProperty)
			: base(name, alignment, controlProperty)
// ReSharper restore RedundantNameQualifier
		{
			Cell = new InputComboBoxCell(pgi);
		}

		#endregion
		#region Internal Properties
		internal InputCellData InputCellData
		{
			get { return CellData as InputCellData; }
		}
		#endregion

		#region Properties

		public IInput Input
		{
			get
			{
				InputCellData pcgd = CellData as InputCellData;
				return pcgd != null ? pcgd.Input : null;
			}
			set
			{
				InputCellData pcgd = CellData as InputCellData;
				if (pcgd != null)
				{
					pcgd.Input = value;
					Invalidate(true);
				}
			}
		}
		#endregion

		#region Functions
		public override void UpdateData(bool bSave)
		{
			if (bSave)
			{
				PSReflection.SetProperty<IInput>(ParentObject, Property, Input);
			}
			else
			{
				Input = PSReflection.GetProperty<IInput>(ParentObject, Property);
			}
		}
		#endregion
	}
}
