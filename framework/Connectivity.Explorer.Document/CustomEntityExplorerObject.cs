using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> A custom entity shown in the explorer. </summary>
    public partial class CustomEntityExplorerObject : IExplorerObject
    {
        private readonly object m_customEntity;

        public CustomEntityExplorerObject(object customEntity, string name)
        {
            m_customEntity = customEntity;
            Name = name;
        }

        /// <summary> The server's custom entity (null when what was given is no custom entity). </summary>
        public Connectivity.Services.Document.CustomEntity CustomEntity
        {
            get { return m_customEntity as Connectivity.Services.Document.CustomEntity; }
        }

        public string Name { get; private set; }

        public object ContainedObject
        {
            get { return m_customEntity; }
        }

        public void RefreshState()
        {
        }
    }

    /// <summary> Builds explorer objects for custom entities. </summary>
    public class CustomEntityTypeCache
    {
        private static readonly CustomEntityTypeCache s_instance = new CustomEntityTypeCache();

        public static CustomEntityTypeCache Instance
        {
            get { return s_instance; }
        }

        public IExplorerObject CreateCustomEntityExplorerObjectInstance(object customEntity)
        {
            return customEntity == null ? null : new CustomEntityExplorerObject(customEntity, customEntity.ToString());
        }
    }
}
