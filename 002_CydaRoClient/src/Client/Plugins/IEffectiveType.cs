namespace CydaRo.Client.Plugins
{
    /// <summary>
    /// Marks an object whose settings take effect on the cell that owns it.
    /// </summary>
    public interface IEffectiveType
    {
    }
}
