namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Characters cells draw in place of their text.
	/// </summary>
	public static class CellChars
	{
		public const char Password = '*';
	}
}
