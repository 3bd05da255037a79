namespace Connectivity.Explorer.Document.Objects
{
    // The user option that chooses the large status icons in the relationship grids
    // (read on every repaint by 033's OutOfDateVizRelationsControl).
    public static class UseLargeStatusIcons
    {
        public static bool Setting { get; set; }
    }
}
