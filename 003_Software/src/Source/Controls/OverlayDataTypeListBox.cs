/*
 * Overrides GetNames to list overlay data types by their numeric values instead of asking the cell
 * which values to allow. Without a NameDelegate, the list is Default followed by every value from
 * DefaultPlus1 up to 19. With a NameDelegate, it is every value from Data1 up to 9. Each item is
 * labelled with the cell's FormatValue.
 */
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
namespace CydaRo.SDK.Controls
{
	public class OverlayDataTypeListBox: EnumListBox<OverlayDataType>
	{
		public OverlayDataTypeListBox(OverlayDataTypeCell cell, int nItemWidth, int nItemHeight): base(cell, nItemWidth, nItemHeight)
		{
		}
		public override void GetNames()
		{
			OverlayDataType overlayDataType;
			OverlayDataTypeCell cell = this.Cell as OverlayDataTypeCell;
			if (cell.NameDelegate == null)
			{
				this.Add(OverlayDataType.Default, cell.FormatValue(OverlayDataType.Default));
				for (overlayDataType = OverlayDataType.DefaultPlus1; (int)overlayDataType <= 19; overlayDataType = overlayDataType + 1)
				{
					this.Add(overlayDataType, cell.FormatValue(overlayDataType));
				}
				return;
			}
			for (overlayDataType = OverlayDataType.Data1; (int)overlayDataType <= 9; overlayDataType = overlayDataType + 1)
			{
				this.Add(overlayDataType, cell.FormatValue(overlayDataType));
			}
		}
	}
}
