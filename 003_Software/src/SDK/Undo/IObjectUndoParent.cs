namespace CydaRo.SDK.Undo
{
	/// <summary>
	/// The parent of undos that insert or remove objects.
	/// </summary>
	public interface IObjectUndoParent : IUndoParent
	{
		void UndoClip(bool bInsert, ObjectClipUndo undo);
	}
}
