using System;

namespace CydaRo.SDK
{
	/// <summary>
	/// Provides an interface to a host application for use of wizards and the ability to show an error.
	/// </summary>
	public interface IHost
	{
		/// <summary>
		/// Gets the application description.
		/// </summary>
		/// <value>The application description.</value>
		string ApplicationDescription { get; }

		/// <summary>
		/// Gets the application name.
		/// </summary>
		/// <value>The application name.</value>
		string ApplicationName { get; }

		/// <summary>
		/// Gets the path to the host application.
		/// </summary>
		/// <value>The application path.</value>
		string ApplicationPath { get; }

		/// <summary>
		/// Enters the form.
		/// </summary>
		void EnterForm();

		/// <summary>
		/// Gets a value indicating whether this <see cref="IHost"/> is within a dialog.
		/// </summary>
		/// <value><c>true</c> if within a dialog; otherwise, <c>false</c>.</value>
		bool InForm { get; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="IHost"/> is in a shutdown state.
		/// </summary>
		/// <value><c>true</c> if in shutdown state; otherwise, <c>false</c>.</value>
		bool InShutdown { get; }

		/// <summary>
		/// Leaves the form.
		/// </summary>
		void LeaveForm();

		/// <summary>
		/// Shows the error.
		/// </summary>
		/// <param name="e">The e.</param>
		void ShowError(Exception e);

		/// <summary>
		/// Sends the message to the application trace.
		/// </summary>
		/// <param name="sMessage">The s message.</param>
		void Trace(string sMessage);
	}
}
