namespace CydaRo.SDK.Undo
{
	/// <summary>
	/// The parent of undos that insert, remove or move items of an object.
	/// </summary>
	public interface IObjectItemUndoParent : IUndoParent
	{
		void UndoItemClip(bool bInsert, ObjectItemClipUndo undo);
		void UndoItemMove(bool bRedo, ObjectItemMoveUndo undo);
	}
}
