namespace App.Interop
{
	/// <summary>
	/// Receives the mouse events of the mouse hook (see NativeMethods.RegisterListener).
	/// </summary>
	public interface IMouseListener
	{
		void OnMouseDoubleClick(MouseEventInfo e);
		void OnMouseDown(MouseEventInfo e);
		void OnMouseMove(MouseEventInfo e);
		void OnMouseUp(MouseEventInfo e);
	}
}
