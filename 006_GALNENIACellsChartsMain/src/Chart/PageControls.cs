namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// The tab pages of the chart pane dialog.
	/// </summary>
	internal enum PageControls
	{
		ColorsPage
	}
}
