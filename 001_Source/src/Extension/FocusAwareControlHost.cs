/*
 * Hosts a control as a tool strip item. When the item gets focus and its parent is a ToolItem, it
 * reports the hosted control to that parent; the overrides for subscribing and unsubscribing
 * events only call the base.
 */
using System;
using System.Windows.Forms;

namespace App.Interop
{
	public class FocusAwareControlHost : ToolStripControlHost
	{
		public FocusAwareControlHost(Control control) : base(control) {}
		protected override void OnSubscribeControlEvents(Control c)
		{
			base.OnSubscribeControlEvents(c);
		}
		protected override void OnUnsubscribeControlEvents(Control c)
		{
			base.OnUnsubscribeControlEvents(c);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			ToolItem toolItem = this.Parent as ToolItem;
			if (toolItem != null)
			{
				toolItem.OnChildFocused(this.Control);
			}
		}
	}
}
