namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Interface for using grid.
	/// </summary>
	public interface ICellGrid : ICellParent
	{
		/// <summary>
		/// Get or set the current row.
		/// </summary>
		GridRow ActiveRow { get; set; }

		/// <summary>
		/// Get or set the active row index.
		/// </summary>
		int ActiveRowIndex { get; set; }

		/// <summary>
		/// Force button height.
		/// </summary>
		bool ForceButtonHeight { get; }

		/// <summary>
		/// Update grid.
		/// </summary>
		void UpdateAll ();
	}
}
