using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        public enum EDataType
        {
            String,
            MultiLineText,
            Float,
            Boolean,
            Timestamp,
            ATTACHMENT,
            List,
            eInt,
            NA,
            /// <summary> A value that is an object of its own (a thumbnail, an entity), not text or a number. </summary>
            Object,
            eString = String,
            eDateTime = Timestamp,
            STRING = String,
            DATE = Timestamp,
            BOOL = Boolean,
            INT = eInt,
            Yes_No = Boolean,
            kBDT_String = String,
            kBDT_Boolean = Boolean,
            kBDT_Date = Timestamp,
            kBDT_Number = Float,
            Text = String,
            Bool = Boolean,
            Number = Float,
            Numeric = Float,
            DateTime = Timestamp,
            // A later type: values given by a numbering scheme.
            AUTO_NUMBER = NA + 1,
            // The image of a file or item (its preview).
            Thumbnail,
            // A value read from the content of a file (an image or other typed content).
            MimeType,
        }

        /// <summary>
        /// A definition with its server record; a definition built by the client has id 0 and no
        /// server record.
        /// </summary>
        public PropertyDefinition(long id, PropDef serverDefinition, string systemName, string displayName, EDataType dataType)
            : this(systemName)
        {
            Id = id;
            ServerDefinition = serverDefinition;
            DisplayName = displayName;
            DataType = dataType;
            ValueList = new List<object>();
            AssociatedEntityClasses = new List<EntityClassAssociation>();
        }

        public long Id { get; private set; }

        public PropDef ServerDefinition { get; private set; }

        public string DisplayName { get; set; }

        public EDataType DataType { get; set; }

        /// <summary> The values a user picks from; empty for a free value. </summary>
        public List<object> ValueList { get; private set; }

        /// <summary> The entity classes that have this property. </summary>
        public List<EntityClassAssociation> AssociatedEntityClasses { get; private set; }

        /// <summary> The client data type of a server data type. </summary>
        public static EDataType ToDataType(DataType type)
        {
            switch (type)
            {
                case Autodesk.Connectivity.WebServices.DataType.Numeric:
                    return EDataType.Float;
                case Autodesk.Connectivity.WebServices.DataType.Bool:
                    return EDataType.Boolean;
                case Autodesk.Connectivity.WebServices.DataType.DateTime:
                    return EDataType.Timestamp;
                default:
                    return EDataType.String;
            }
        }
    }

    /// <summary> An entity class that has a property. </summary>
    public class EntityClassAssociation
    {
        public EntityClassAssociation(EntityClass entityClass)
        {
            EntityClass = entityClass;
        }

        public EntityClass EntityClass { get; private set; }
    }

    /// <summary> A kind of entity ("FILE", "ITEM", "CO", ...). </summary>
    public class EntityClass
    {
        public EntityClass(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }
}
