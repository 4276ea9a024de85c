using CydaRo.SDK.Plugins;
using CydaRo.Client.Objects;

namespace A
{
    /// <summary>
    /// An overlay's label in a list together with the overlay.
    /// </summary>
    public class OverlayTextValue : SelectableTextValue
    {
        public OverlayTextValue(string sText, Overlay overlay)
            : base(sText, overlay)
        {
        }

        public Overlay Overlay
        {
            get { return Input as Overlay; }
        }
    }
}
