using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Overlays.Basic.Common
{
	internal class MultiplierCellData:ComboBoxCellData
	{
    float _MultValue=1.0F;
    public float Multiplier
		{
      get => _MultValue;
      set => _MultValue = value;
    }
  }//MultiplierCellData
}//GALNENIA.Overlays.Basic.Common
