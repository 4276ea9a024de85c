using System.Windows.Forms;

namespace App.Interop
{
	/// <summary>
	/// A menu item of a tool strip, with its caption.
	/// </summary>
	public class ToolMenuItem : ToolStripMenuItem
	{
		public string Caption
		{
			get { return this.Text; }
			set { this.Text = value; }
		}
	}
}
