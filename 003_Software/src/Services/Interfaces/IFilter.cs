using CydaRo.SDK.Objects;

namespace CydaRo.SDK
{
	/// <summary>
	/// Provides the ability to filter CydaRo objects while iterating through an ObjectList.
	/// </summary>
	public interface IFilter<T>
	{
		/// <summary>
		/// Determines whether the specified object is allowed.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns>True if allowed</returns>
		bool IsAllowed(T o);
	}
}
