namespace CydaRo.SDK
{

	/// <summary>
	/// An interface for SDK exceptions.
	/// </summary>
	public interface IException
	{
		/// <summary>
		/// Members this exception.
		/// </summary>
		/// <returns>The name of the method that threw the exception</returns>
		string CallingMethod { get; }
	}
}
