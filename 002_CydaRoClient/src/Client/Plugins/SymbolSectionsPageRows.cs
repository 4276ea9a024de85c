using System;

namespace CydaRo.Client.Plugins
{
    /// <summary>
    /// The row layout of a symbol sections page.
    /// </summary>
    [Serializable]
    public class SymbolSectionsPageRows
    {
    }
}
