namespace CydaRo.SDK
{

	/// <summary>
	/// Declares the definition of a Help.
	/// </summary>
	public interface IHelpContext
	{
		/// <summary>
		/// Gets the topic id.
		/// </summary>
		/// <value>Topic id</value>
		int TopicId { get; }

		/// <summary>
		/// Gets path name.
		/// </summary>
		/// <value>Path name</value>
		string HelpFile { get; }

	}
}
