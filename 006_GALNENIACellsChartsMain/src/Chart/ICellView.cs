using System.Windows.Forms;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// The frame of a cell view, holding its non-client controls by position.
	/// </summary>
	public interface ICellView
	{
		Control GetControlAt(int nIndex);

		void AddControlAt(int nIndex, Control control);
	}

	/// <summary>
	/// A chart cell view known by its name.
	/// </summary>
	public interface IChartCellView
	{
		string Name { get; }
	}
}
