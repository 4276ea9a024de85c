namespace CydaRo.SDK.Messages
{
	/// <summary>
	/// Provides the MessageServer object data arguments.
	/// </summary>
	public class ObjectChangedMessageArgs : ObjectMessageArgs
	{
		// Variables.
		private bool m_bForceUpdate;

		/// <summary>
		/// An overloaded constructor.
		/// </summary>
		public ObjectChangedMessageArgs(object o, bool bForceUpdate)
			: base(o)
		{
			// Carried alongside the changed object for receivers of the message.
			m_bForceUpdate = bForceUpdate;
		}

		/// <summary>
		/// The message force-update state.
		/// </summary>
		public bool ForceUpdate => m_bForceUpdate;
	}
}
