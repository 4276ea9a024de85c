namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Display names of the data sources an overlay can be drawn from.
	/// </summary>
	public static class OverlayManager
	{
		public static readonly string sData1 = "Data 1";
		public static readonly string sData2 = "Data 2";
		public static readonly string sData3 = "Data 3";
		public static readonly string sData4 = "Data 4";
		public static readonly string sData5 = "Data 5";
		public static readonly string sData6 = "Data 6";
		public static readonly string sData7 = "Data 7";
		public static readonly string sData8 = "Data 8";
		public static readonly string sData9 = "Data 9";
		public static readonly string sData10 = "Data 10";
		public static readonly string sDefault = "Default";
		public static readonly string sDefaultPlus1 = "Default + 1";
		public static readonly string sDefaultPlus2 = "Default + 2";
		public static readonly string sDefaultPlus3 = "Default + 3";
		public static readonly string sDefaultPlus4 = "Default + 4";
		public static readonly string sDefaultPlus5 = "Default + 5";
		public static readonly string sDefaultPlus6 = "Default + 6";
		public static readonly string sDefaultPlus7 = "Default + 7";
		public static readonly string sDefaultPlus8 = "Default + 8";
		public static readonly string sDefaultPlus9 = "Default + 9";
	}
}
