using CydaRo.SDK.Controls;

namespace A
{
    internal class YN : XN
    {
        public YN()
            : base(CydaRo.SDK.Plugins.PluginType.Cell, new CydaRo.SDK.TypeStyles())
        {
        }
    }
}
