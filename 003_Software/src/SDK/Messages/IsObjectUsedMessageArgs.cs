namespace CydaRo.SDK.Messages
{
	/// <summary>
	/// Asks the message handlers whether they use an object.
	/// </summary>
	public class IsObjectUsedMessageArgs : ObjectMessageArgs
	{
		private bool m_bActiveOnly;

		public IsObjectUsedMessageArgs(object o, bool bActiveOnly) : base(o)
		{
			m_bActiveOnly = bActiveOnly;
		}

		/// <summary>
		/// Only uses that are active count.
		/// </summary>
		public bool ActiveOnly => m_bActiveOnly;
	}
}
