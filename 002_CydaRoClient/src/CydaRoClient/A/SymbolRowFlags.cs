using System;

namespace A
{
    /// <summary>
    /// State flags of a <see cref="SymbolRow"/>.
    /// </summary>
    [Flags]
    public enum SymbolRowFlags
    {
        None = 0,
        Dirty = 1,
        NeedsRecalc = 2,
        UsesFundamentals = 4,
        UsesQuotes = 8,
    }
}
