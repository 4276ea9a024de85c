namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A property item that edits a string property of its parent object.
	/// </summary>
	public class TextPropertyItem : PropertyItem
	{
		public TextPropertyItem(string sProperty, string sName, CellStyle style, int nMaxLength)
			: base(sProperty, sName, string.Empty)
		{
			Cell = new TextCell(style, nMaxLength);
		}

		public override void OnParse()
		{
			UpdateData(true);
		}

		public override void UpdateData(bool bSave)
		{
			TextCellData data = CellData as TextCellData;
			if (bSave)
				PSReflection.SetProperty<string>(ParentObject, Property, data.Text);
			else
				data.Text = PSReflection.GetProperty<string>(ParentObject, Property);
		}
	}
}
