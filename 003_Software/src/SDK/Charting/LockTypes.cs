namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Lock names of the chart renderers.
	/// </summary>
	public static class LockTypes
	{
		public const string Value = "CydaRo.SDK.Charting.FillRenderer";
	}
}
