using CydaRo.Client.Utilities;

namespace A
{
	/// <summary>
	/// The undo parent that redoes and undoes the layout changes of chart strips.
	/// </summary>
	public interface XI : YI
	{
		void EC(bool bNew, ChartStripUndo undo);

		void Resize(bool bNew, StripSizeUndo undo);
	}
}
