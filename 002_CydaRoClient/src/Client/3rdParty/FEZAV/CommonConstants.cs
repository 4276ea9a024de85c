using System;
using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.Client.FEZAV
{
	/// <summary>
	/// Window messages and helpers for controls that draw themselves off screen.
	/// </summary>
	internal static class CommonConstants
	{
		public const int WM_PAINT = 0x000F;
		public const int WM_ERASEBKGND = 0x0014;
		public const int WM_PRINTCLIENT = 0x0318;
		public const int PRF_CLIENT = 0x0004;

		/// <summary>
		/// A message asking the control to print its client area into the device context.
		/// </summary>
		public static Message CreatePrintClientMessage(Control control, IntPtr hdc)
		{
			return Message.Create(control.Handle, WM_PRINTCLIENT, hdc, (IntPtr)PRF_CLIENT);
		}

		/// <summary>
		/// Whether the message is one the control answers without drawing (the background erase).
		/// </summary>
		public static bool GetAlwaysDraw(Message message)
		{
			return message.Msg == WM_ERASEBKGND;
		}

		/// <summary>
		/// Whether the message is a paint into a device context it carries.
		/// </summary>
		public static bool IsOwnerDraw(Message message)
		{
			return message.Msg == WM_PAINT && message.WParam != IntPtr.Zero;
		}

		public static Rectangle GetDrawRect(Message message)
		{
			Control control = Control.FromHandle(message.HWnd);
			return (control != null) ? control.ClientRectangle : Rectangle.Empty;
		}

		public static Graphics GetGraphics(Message message)
		{
			return Graphics.FromHdc(message.WParam);
		}

		public static void ReleaseGraphics(Message message, Graphics graphics)
		{
			if (graphics != null)
				graphics.Dispose();
		}
	}
}
