namespace A
{
	/// <summary>
	/// A view whose items an <see cref="CydaRo.Client.UpdateBatcher"/> redraws in batches.
	/// </summary>
	public interface IUpdateBatcherTarget
	{
		/// <summary>
		/// The name of the batcher's lock.
		/// </summary>
		string JB { get; }

		/// <summary>
		/// Starts a batch of updates.
		/// </summary>
		void PD();

		/// <summary>
		/// Ends a batch of updates.
		/// </summary>
		void QD();

		/// <summary>
		/// Redraws one item; true if it was redrawn.
		/// </summary>
		bool RD(object item);

		/// <summary>
		/// Redraws every item; true if anything was redrawn.
		/// </summary>
		bool SD();
	}
}
