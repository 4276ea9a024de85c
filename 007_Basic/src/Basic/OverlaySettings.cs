namespace A
{
	internal static class OverlaySettings
	{
		internal static bool ChartLineAdded;
	}
}
