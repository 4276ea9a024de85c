namespace A
{
    /// <summary>
    /// The page a cell's settings open on (the index of its tab).
    /// </summary>
    internal enum CellFormPage
    {
        F = 5
    }

    /// <summary>
    /// A cell whose drawing can be ended from its view.
    /// </summary>
    internal interface IG
    {
        void CC();
    }
}
