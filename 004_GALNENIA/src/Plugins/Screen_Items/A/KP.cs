using CydaRo.SDK.Controls;

namespace A
{
    internal class KP : XN
    {
        public KP()
            : base(CydaRo.SDK.Plugins.PluginType.ScreenItem, new CydaRo.SDK.TypeStyles())
        {
        }
    }
}
