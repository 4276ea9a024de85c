namespace CydaRo.SDK.PowerScript
{
	/// <summary>
	/// Framework helpers.
	/// </summary>
	public static class Framework
	{
		public static string LockName(FmLockType lockType)
		{
			return "CydaRo.SDK.Charting." + lockType.ToString();
		}
	}
}
