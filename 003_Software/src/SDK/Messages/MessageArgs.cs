namespace CydaRo.SDK.Messages
{
	/// <summary>
	/// Provides the MessageServer message arguments.
	/// </summary>
	public abstract class MessageArgs
	{
		/// <summary>
		/// The constructor.
		/// </summary>
		public MessageArgs()
		{
		}
	}
}
