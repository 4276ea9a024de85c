using CydaRo.SDK.Controls;

namespace A
{
    internal class KP : XN
    {
        public KP()
            : base(CydaRo.SDK.Plugins.PluginType.Provider, new CydaRo.SDK.TypeStyles())
        {
        }
    }
}
