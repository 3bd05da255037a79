namespace Connectivity.Explorer.Framework
{
    /// <summary> A location: an explorer object, or the location string (URI) that names one. </summary>
    public partial class LocationContext
    {
        private IExplorerObject m_object;

        public LocationContext()
        {
        }

        public LocationContext(IExplorerObject explorerObject)
        {
            m_object = explorerObject;
        }

        /// <summary> The location string ("vaultfolderpath:$/A", a type's scheme and an id, ...). </summary>
        public string URI { get; set; }

        /// <summary> The object of the location; when only its string is known and resolve is set, the object the resolvers find for it. </summary>
        public IExplorerObject GetExplorerObject(bool resolve)
        {
            if (m_object == null && resolve)
                m_object = Resolve(URI);
            return m_object;
        }
    }
}
