using CydaRo.SDK.Plugins;

namespace CydaRo.Client
{
    /// <summary>
    /// A cell that shows or chooses an overlay.
    /// </summary>
    public interface IOverlayCell
    {
        Overlay Overlay { get; set; }
    }
}
