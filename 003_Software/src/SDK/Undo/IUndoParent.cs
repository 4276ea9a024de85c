namespace CydaRo.SDK.Undo
{
	/// <summary>
	/// The parent of an undo: told before and after the undo changes its object.
	/// </summary>
	public interface IUndoParent
	{
		void ChangeObject(object o);
		void UpdateObject(object o);
	}
}
