using System.Windows.Forms;

namespace CydaRo.Client
{
    /// <summary>
    /// The tree of option categories (<see cref="ConfigTreeNode"/>) a <see cref="ConfigurationContainer"/> shows on its left.
    /// </summary>
    public class ConfigTree : TreeView
    {
    }
}
