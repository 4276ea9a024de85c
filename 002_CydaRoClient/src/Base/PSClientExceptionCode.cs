namespace CydaRo.Base
{
	/// <summary>
	/// Error codes carried by a <see cref="PSClientException"/>.
	/// </summary>
	public enum PSClientExceptionCode
	{
		MarketDayInvalid,
		MarketNotOpen,
	}
}
