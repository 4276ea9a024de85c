using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;

namespace A
{
	public class InputPropertyItem : PropertyItem
	{
		#region Constructors
// ReSharper disable RedundantNameQualifier
		public InputPropertyItem(JI pgi, string name) : this(pgi, name, string.Empty, string.Empty)
// ReSharper restore RedundantNameQualifier
		{
		}
// ReSharper disable RedundantNameQualifier
		public InputPropertyItem(JI pgi, string name, string alignment) : this(pgi, name, alignment, string.Empty)
// ReSharper restore RedundantNameQualifier
		{
		}
// ReSharper disable RedundantNameQualifier
		public InputPropertyItem(JI pgi, string name, string alignment, string controlProperty)
			: base(name, alignment, controlProperty)
// ReSharper restore RedundantNameQualifier
		{
			Cell = new NG(pgi);
		}

		#endregion
		#region Internal Properties
		internal II InputCellData
		{
			get { return CellData as II; }
		}
		#endregion

		#region Properties

		public IInput Input
		{
			get
			{
				II pcgd = CellData as II;
				return pcgd != null ? pcgd.OH : null;
			}
			set
			{
				II pcgd = CellData as II;
				if (pcgd != null)
				{
					pcgd.OH = value;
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
