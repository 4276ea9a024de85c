namespace CydaRo.SDK
{
	/// <summary>
	/// Declares the members and behavior of an undo target.
	/// </summary>
	public interface IUndoTarget
	{
		/// <summary>
		/// Gets a value indicating whether this instance can can redo.
		/// </summary>
		/// <value><c>true</c> if this instance can redo; otherwise, <c>false</c>.</value>
		bool CanRedo { get; }

		/// <summary>
		/// Gets a value indicating whether this instance can can undo.
		/// </summary>
		/// <value><c>true</c> if this instance can undo; otherwise, <c>false</c>.</value>
		bool CanUndo { get; }

		/// <summary>
		/// Redoes this instance.
		/// </summary>
		void Redo();

		/// <summary>
		/// Gets the redo menu text.
		/// </summary>
		/// <value>The redo menu text.</value>
		string RedoMenuText { get; }

		/// <summary>
		/// Undoes this instance.
		/// </summary>
		void Undo();

		/// <summary>
		/// Gets the undo menu text.
		/// </summary>
		/// <value>The undo menu text.</value>
		string UndoMenuText { get; }
	}
}
