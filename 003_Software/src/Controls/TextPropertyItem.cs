namespace CydaRo.SDK.Controls
{
    public class TextPropertyItem : PropertyItem
    {
        public TextPropertyItem(string sProperty, string sName, CellStyle style, int nMaxLength)
            : base(sProperty, sName, string.Empty)
        {
            this.Cell = new TextCell(style, nMaxLength);
        }

        public string Text
        {
            get
            {
                CellInstanceData data = CellData;
                return (data != null) ? data.Text : string.Empty;
            }
            set
            {
                CellInstanceData data = CellData;
                if (data != null)
                {
                    data.Text = value;
                    Invalidate(true);
                }
            }
        }

        public override void UpdateData(bool bSave)
        {
            if (bSave)
            {
                PSReflection.SetProperty<string>(ParentObject, Property, Text.Trim());
            }
            else
            {
                Text = PSReflection.GetProperty<string>(ParentObject, Property);
            }
        }
    }
}
