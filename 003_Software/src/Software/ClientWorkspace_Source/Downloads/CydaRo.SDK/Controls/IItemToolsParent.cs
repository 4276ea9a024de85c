namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Interface for item tools.
	/// </summary>
	public interface IItemToolsParent
	{
		/// <summary>
		/// Check to see if an item can be copied.
		/// </summary>
		/// <param name="sender">selected database item</param>
		/// <returns>true if it can be copied</returns>
		bool CanCopyItem (object sender);

		/// <summary>
		/// Check to see if an item can be pasted.
		/// </summary>
		/// <param name="sender">selected database item</param>
		/// <returns>true if it can be pasted</returns>
		bool CanPasteItem (object sender);

		/// <summary>
		/// Top level parent item (like a form or control containing the item)
		/// </summary>
		object ItemParent { get; }

		/// <summary>
		/// Copy an item.
		/// </summary>
		/// <param name="sender">selected database item</param>
		void OnCopyItem (object sender);

		/// <summary>
		/// Delete an item.
		/// </summary>
		/// <param name="sender">selected database item</param>
		void OnDeleteItem (object sender);

		/// <summary>
		/// Insert item.
		/// </summary>
		/// <param name="sender">selected database item</param>
		void OnInsertItem (object sender);

		/// <summary>
		/// Move item down.
		/// </summary>
		/// <param name="sender">selected database item</param>
		void OnMoveItemDown (object sender);

		/// <summary>
		/// Move item up.
		/// </summary>
		/// <param name="sender">selected database item</param>
		void OnMoveItemUp (object sender);

		/// <summary>
		/// Paste item.
		/// </summary>
		/// <param name="sender">selected database item</param>
		void OnPasteItem (object sender);
	}
}
