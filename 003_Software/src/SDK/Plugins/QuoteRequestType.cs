namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for QuoteRequestType.
	/// </summary>
	public enum QuoteRequestType
	{
		None = 0,
		Initialize,
	}
}
