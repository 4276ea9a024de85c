namespace GALNENIA.Providers.ASCII
{
	/// <summary>
	/// Names the bars use, from the string table.
	/// </summary>
	internal static class Strings
	{
		public static string Bars_LockName
		{
			get { return A.YY.A(1371); }
		}
	}
}
