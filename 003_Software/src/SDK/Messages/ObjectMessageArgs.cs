namespace CydaRo.SDK.Messages
{
	/// <summary>
	/// Provides the MessageServer object data arguments.
	/// </summary>
	public class ObjectMessageArgs : MessageArgs
	{
		// Variables.
		object m_object;

		/// <summary>
		/// An overloaded constructor.
		/// </summary>
		public ObjectMessageArgs(object o)
		{
			// Kept as given; null is not rejected.
			m_object = o;
		}

		/// <summary>
		/// The object.
		/// </summary>
		public object Object => m_object;
	}
}
