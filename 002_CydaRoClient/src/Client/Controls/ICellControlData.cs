using CydaRo.SDK.Plugins;

namespace CydaRo.Client
{
    /// <summary>
    /// The overlay data a client <see cref="CellControl"/> edits.
    /// </summary>
    public interface ICellControlData
    {
        Overlay Overlay { get; set; }

        OverlayCollection Overlays { get; }
    }
}
