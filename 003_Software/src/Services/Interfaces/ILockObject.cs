namespace CydaRo.SDK
{
	/// <summary>
	/// Defines a lock, or critical region, for an <see cref="T:ObjectList`1"/>.
	/// </summary>
	public interface ILockObject
	{
		/// <summary>
		/// Gets a value indicating whether [allow lock trace].
		/// </summary>
		/// <value><c>true</c> if [allow lock trace]; otherwise, <c>false</c>.</value>
		bool AllowLockTrace { get; }

		/// <summary>
		/// Enters the lock section.
		/// </summary>
		void EnterLock();

		/// <summary>
		/// Exits the lock section.
		/// </summary>
		void ExitLock();

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The lock name.</value>
		string LockName { get; }
	}
}
