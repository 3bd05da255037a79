namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The item administration settings the plug-in answers: the instance made last (the
    /// plug-in's provider) is the one asked.
    /// </summary>
    public abstract class ItemAdminSettings
    {
        public static ItemAdminSettings Instance { get; protected set; }

        /// <summary>Whether users may choose an item's category when they create it.</summary>
        public abstract bool GetAllowAssignCategory();
    }
}
