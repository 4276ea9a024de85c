using System;

namespace CydaRo.SDK
{
	/// <summary>
	/// Anonymous delegate.
	/// </summary>
	public delegate void InvokeCallback();

	/// <summary>
	/// Anonymous delegate.
	/// </summary>
	public delegate void InvokeCallbackBool<T>(T value, bool bValue);

	/// <summary>
	/// Anonymous delegate.
	/// </summary>
	public delegate void InvokeCallbackInt<T>(T value, int nValue);

	/// <summary>
	/// Anonymous delegate.
	/// </summary>
	public delegate void InvokeCallback<T>(T value);

	/// <summary>
	/// Anonymous delegate.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
	public delegate void InvokeEventCallback(object sender, EventArgs e);

	/// <summary>
	/// Anonymous delegate.
	/// </summary>
	/// <typeparam name="T">The type to get.</typeparam>
	/// <returns>The specified type.</returns>
	public delegate T InvokeGetCallback<T>();
}
