namespace A
{
	/// <summary>
	/// A control that redraws its content when asked.
	/// </summary>
	public interface IRedrawableControl
	{
		void RequestRedraw(bool bUpdate);
	}
}
