using System.Drawing;
using A;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// The bitmaps of the object types shown in the object library.
	/// </summary>
	public static class ObjectImages
	{
		public static readonly Size ImageSize = new Size(16, 16);

		public static Bitmap GetImage(ObjectImage image)
		{
			switch (image)
			{
				case ObjectImage.Group: return IH.Group;
				case ObjectImage.OpenGroup: return IH.OpenGroup;
				case ObjectImage.Cell: return IH.Cell;
				case ObjectImage.Indicator: return IH.Indicator;
				case ObjectImage.Market: return IH.Market;
				case ObjectImage.Portfolio: return IH.Portfolio;
				case ObjectImage.Provider: return IH.Provider;
				case ObjectImage.Scan: return IH.Scan;
				case ObjectImage.Screen: return IH.Screen;
				case ObjectImage.Signal: return IH.Signal;
				case ObjectImage.Strategy: return IH.Strategy;
				case ObjectImage.SymbolList: return IH.SymbolList;
				case ObjectImage.Value: return IH.Value;
				case ObjectImage.Window: return IH.Window;
				case ObjectImage.Workspace: return IH.Workspace;
				default: return null;
			}
		}
	}
}
