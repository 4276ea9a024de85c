using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;

namespace App.Interop
{
	public class ControlHost
	{
		private Control activeControl;
		private int tabIndex;
		private Control parentControl;
		private Rectangle bounds = Rectangle.Empty;

		public ControlHost(Control parentControl)
		{
			this.parentControl = parentControl;
		}

		public void AddChild(Control control)
		{
			parentControl.Controls.Add(control);
		}

		public void RemoveChild(Control control)
		{
			parentControl.Controls.Remove(control);
		}

		public Control ActiveControl
		{
			get { return activeControl; }
			set
			{
				if(activeControl != value)
				{
					if(null != value)
					{
						value.TabStop = true;
						value.TabIndex = tabIndex;
						value.Bounds = bounds;
						value.Show();
					}
					if(null != activeControl)
					{
						activeControl.Hide();
						activeControl.TabStop = false;
					}
					activeControl = value;
				}
			}
		}

		public Rectangle Bounds
		{
			get { return bounds; }
			set
			{
				bounds = value;
				ApplyBounds();
			}
		}

		public Control ParentControl
		{
			get { return parentControl; }
		}

		public Size Size
		{
			get { return bounds.Size; }
			set
			{
				bounds.Size = value;
				ApplyBounds();
			}
		}

		public int TabIndex
		{
			get { return tabIndex; }
			set
			{
				if(tabIndex != value)
				{
					tabIndex = value;
					if(null != activeControl)
						activeControl.TabIndex = tabIndex;
				}
			}
		}

		public void ApplyBounds()
		{
			if(null != activeControl)
			{
				if(activeControl.Bounds != bounds)
					activeControl.Bounds = bounds;
			}
		}
	}
}
