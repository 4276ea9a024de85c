using System;
using System.Windows.Forms;

namespace App.Interop
{
	/// <summary>
	/// A tool strip that tells when a control hosted on it gets the focus.
	/// </summary>
	public class ToolItem : ToolStrip
	{
		public event EventHandler ChildFocused;

		public virtual void OnChildFocused(Control control)
		{
			EventHandler handler = this.ChildFocused;
			if (handler != null)
			{
				handler(control, EventArgs.Empty);
			}
		}
	}
}
