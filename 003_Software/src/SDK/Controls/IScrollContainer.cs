/*
 * Declares a control that owns horizontal and vertical scroll bars and a settable custom scroll
 * area; UpdateScrollBars returns a bool to its caller.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for IScrollContainer.
	/// </summary>
	public interface IScrollContainer
	{
		bool			UpdateScrollBars();

		Size			CustomScrollArea
		{
			get;
			set;
		}
		HScrollBar		HScrollBar
		{
			get;
		}
		VScrollBar		VScrollBar
		{
			get;
		}
	}
}
