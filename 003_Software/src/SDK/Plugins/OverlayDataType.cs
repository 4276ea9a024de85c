using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Which data source of a chart an overlay is drawn from.
	/// </summary>
	[Serializable]
	public enum OverlayDataType
	{
		Cursor = -1,
		Data1 = 0,
		Data2 = 1,
		Data3 = 2,
		Data4 = 3,
		Data5 = 4,
		Data6 = 5,
		Data7 = 6,
		Data8 = 7,
		Data9 = 8,
		Data10 = 9,
		Default = 10,
		DefaultPlus1 = 11,
		DefaultPlus2 = 12,
		DefaultPlus3 = 13,
		DefaultPlus4 = 14,
		DefaultPlus5 = 15,
		DefaultPlus6 = 16,
		DefaultPlus7 = 17,
		DefaultPlus8 = 18,
		DefaultPlus9 = 19,
		Source1 = DefaultPlus1,
		Source9 = DefaultPlus9,
	}
}
