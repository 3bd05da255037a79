namespace Connectivity.Services.BOM.Inventor
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents rows data for instance
    /// </summary>
    public class BOMRowInstanceData
    {
        /// <summary>
        /// The number of componets used in this BOMRow.
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// The list is created once and only exposed through a getter, so callers add to it rather
        /// than replacing it.
        /// </summary>
        private List<ComponentDefinitionInfo> m_InstanceProperties = new List<ComponentDefinitionInfo>();

        /// <summary>
        /// Build BOMRowInstanceData from ComponentDefinition instance.
        /// </summary>
        public List<ComponentDefinitionInfo> InstanceProperties
        {
            get
            {
                return m_InstanceProperties;
            }
        }
    }
}
