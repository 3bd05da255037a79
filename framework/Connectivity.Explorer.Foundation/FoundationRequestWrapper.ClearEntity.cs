using System.Collections.Generic;
using static Connectivity.Request.Foundation.Shared.PropertyUtils;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;

namespace Connectivity.Explorer.Foundation
{
    public static partial class FoundationRequestWrapper
    {
        /// <summary> Drops the property values kept of one entity. </summary>
        public static void ClearPropertyCacheByEntity(IEntity entity)
        {
            ClearPropertyCacheByEntity(new List<IEntity> { entity }, EClearType.Properties);
        }
    }
}
