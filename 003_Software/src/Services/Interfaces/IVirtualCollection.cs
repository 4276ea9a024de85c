using System;

namespace CydaRo.SDK
{
	/// <summary>
	/// Defines an item of a virtual collection
	/// </summary>
	/// <typeparam name="T">The item type</typeparam>
	public interface IVirtualCollection<T> : IDisposable
	{
		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		/// <returns>The number of items in the collection.</returns>
		int Count { get; }

		/// <summary>
		/// Returns the current item.
		/// </summary>
		/// <returns>The item.</returns>
		T Current { get; }

		/// <summary>
		/// Moves the current item to the first item, and returns it.
		/// </summary>
		/// <returns>The first item.</returns>
		T MoveFirst();

		/// <summary>
		/// Moves the current item to the specified index, and returns it.
		/// </summary>
		/// <param name="nIndex">The index.</param>
		/// <returns>The item at the specified index.</returns>
		/// <exception cref="PSSDKException">Thrown if index is invalid.</exception>
		T MoveIndex(int nIndex);

		/// <summary>
		/// Moves the current item to the last item, and returns it.
		/// </summary>
		/// <returns>The last item.</returns>
		T MoveLast();

		/// <summary>
		/// Moves the current item to the next item, and returns it.
		/// </summary>
		/// <returns>The next item, or null if at end.</returns>
		T MoveNext();

		/// <summary>
		/// Moves the current item to the previous item, and returns it.
		/// </summary>
		/// <returns>The previous item, or null if at beginning.</returns>
		T MovePrevious();
	}
}
