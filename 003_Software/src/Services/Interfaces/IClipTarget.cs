namespace CydaRo.SDK
{
	/// <summary>
	/// Defines the CanClipCopy, CopyToClipboard and 
	/// UpdateClipState members that an object must 
	/// implement to work as an clip target.
	/// </summary>
	public interface IClipTarget
	{
		/// <summary>
		/// Gets a value indicating whether this instance can clip copy.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance can clip copy; otherwise, <c>false</c>.
		/// </value>
		bool CanClipCopy { get; }

		/// <summary>
		/// Gets a value indicating whether this instance can clip delete.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance can clip delete; otherwise, <c>false</c>.
		/// </value>
		bool CanClipDelete { get; }

		/// <summary>
		/// Gets a value indicating whether this instance can clip paste.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance can clip paste; otherwise, <c>false</c>.
		/// </value>
		bool CanClipPaste { get; }

		/// <summary>
		/// Clips the copy.
		/// </summary>
		void ClipCopy();

		/// <summary>
		/// Gets the clip copy menu text.
		/// </summary>
		/// <value>The clip copy menu text.</value>
		string ClipCopyMenuText { get; }

		/// <summary>
		/// Clips the cut.
		/// </summary>
		void ClipCut();

		/// <summary>
		/// Clips the delete.
		/// </summary>
		void ClipDelete();

		/// <summary>
		/// Clips the paste.
		/// </summary>
		void ClipPaste();

		/// <summary>
		/// Gets the clip paste menu text.
		/// </summary>
		/// <value>The clip paste menu text.</value>
		string ClipPasteMenuText { get; }

		/// <summary>
		/// Updates the state of the clip.
		/// </summary>
		void UpdateClipState();
	}
}
