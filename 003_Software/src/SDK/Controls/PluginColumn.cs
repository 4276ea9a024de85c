namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A grid column whose cells show a plugin.
	/// </summary>
	public class PluginColumn : GridColumn
	{
		public PluginColumn()
		{
			Cell = new PluginCell();
		}

		public PluginColumn(string sCaption)
			: base(sCaption)
		{
			Cell = new PluginCell();
		}

		public PluginColumn(string sCaption, GridColumnStyle style)
			: base(sCaption, style)
		{
			Cell = new PluginCell();
		}

		public PluginColumn(string sCaption, GridColumnStyle style, CellStyle cellStyle)
			: base(sCaption, style)
		{
			Cell = new PluginCell(cellStyle);
		}
	}
}
