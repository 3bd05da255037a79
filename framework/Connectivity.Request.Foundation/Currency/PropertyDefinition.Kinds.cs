using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        /// <summary> A copy of another definition (its lists copied too). </summary>
        public PropertyDefinition(PropertyDefinition other)
            : this(other.Id, other.ServerDefinition, other.SystemName, other.DisplayName, other.DataType)
        {
            Dependencies.AddRange(other.Dependencies);
            if (other.ValueList != null)
                ValueList.AddRange(other.ValueList);
            if (other.AssociatedEntityClasses != null)
                AssociatedEntityClasses.AddRange(other.AssociatedEntityClasses);
        }

        /// <summary> A property the server defines for itself (not made by an administrator). </summary>
        public bool IsSystem
        {
            get { return ServerDefinition != null && ServerDefinition.IsSys; }
        }

        /// <summary> A property the server keeps hidden from users, or a column the client makes for itself (no server definition), whose values the client fills. </summary>
        public bool IsInternal
        {
            get { return ServerDefinition == null || ServerDefinition.IsInternal; }
        }
    }
}
