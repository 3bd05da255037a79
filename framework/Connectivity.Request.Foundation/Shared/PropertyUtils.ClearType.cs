namespace Connectivity.Request.Foundation.Shared
{
    public partial class PropertyUtils
    {
        /// <summary> What a property-cache clear drops. </summary>
        public enum EClearType
        {
            Properties,
            ENTIRE_CACHE,
            eDYNAMIC_PROPERTY,
            Localized,
            Value,
            DynamicOnly,
            Both,
            /// <summary> One property of the entities changed. </summary>
            SINGLE_PROP_MODIFY,
            /// <summary> The entities' dependencies changed. </summary>
            Dependency,
            /// <summary> The entities' shown columns changed. </summary>
            Columns,
            /// <summary> The entities' properties, read again at once in one query. </summary>
            ECT_FORCE_AND_FILL = Properties,
            Default = Properties,
            EClearTypeAll = ENTIRE_CACHE,
            All = ENTIRE_CACHE,
            /// <summary> The cached file objects and their properties. </summary>
            FILEOBJECTCACHE = ENTIRE_CACHE,
            /// <summary> The values read for a while (the time-limited part of the cache). </summary>
            Duration = Properties,
            eDocPropertyClear1 = Properties,
            /// <summary> The properties of the given entities. </summary>
            ENTITY = Properties,
        }
    }
}
