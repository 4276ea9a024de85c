namespace A
{
    /// <summary>
    /// The tab pages of the symbol sections page dialog.
    /// </summary>
    internal enum SymbolSectionsDialogPage
    {
        Sections,
        Settings,
    }
}
