namespace CydaRo.SDK.Diagnostics
{
	/// <summary>
	/// Summary description for TraceOption.
	/// </summary>
	public enum TraceOption
	{
		/// <summary>
		/// Each non-zero option is its own bit, so Tick | Timestamped gives 0x0003.
		/// </summary>
		None	= 0x0000,
		Tick	= 0x0001,
		Timestamped	= 0x0002,
	}
}
