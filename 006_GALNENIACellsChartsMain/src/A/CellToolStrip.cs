using System.Windows.Forms;
using App.Interop;

namespace A
{
	/// <summary>
	/// A tool strip of a cell that builds its items as it is created and tells the sides it can be docked to.
	/// </summary>
	internal class CellToolStrip : ToolItem
	{
		public CellToolStrip()
		{
			L();
		}

		/// <summary>
		/// Determines whether the tool strip can be docked to the specified side.
		/// </summary>
		public virtual bool K(DockStyle dockStyle)
		{
			return dockStyle != DockStyle.Fill && dockStyle != DockStyle.None;
		}

		/// <summary>
		/// Initializes the tool strip.
		/// </summary>
		protected virtual void L()
		{
			GripStyle = ToolStripGripStyle.Hidden;
		}
	}
}
