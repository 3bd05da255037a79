using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> A custom entity shown in the explorer. </summary>
    public class CustomEntityExplorerObject : IExplorerObject
    {
        public CustomEntityExplorerObject(object customEntity, string name)
        {
            CustomEntity = customEntity;
            Name = name;
        }

        /// <summary> The server's custom entity. </summary>
        public object CustomEntity { get; private set; }

        public string Name { get; private set; }

        public object ContainedObject
        {
            get { return CustomEntity; }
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
