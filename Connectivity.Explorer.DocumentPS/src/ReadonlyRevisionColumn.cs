using Connectivity.Explorer.Document;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary> Read-only grid column with the revision label of each file version (empty for other entities). </summary>
    public class ReadonlyRevisionColumn : RelationshipGridColumn
    {
        public ReadonlyRevisionColumn() :
            base(@"Revision")
        {
            m_width = 60;
        }

        public override object GetColumnValue(Request.Foundation.Currency.IEntity entity)
        {
            FileVersion file = entity as FileVersion;
            return file == null ? null : file.RevisionInfo.RevisionLabel;
        }
    }

    /// <summary> Read-only grid column with the lifecycle state of each file version (empty for other entities). </summary>
    public class ReadonlyLifecycleStateColumn : RelationshipGridColumn
    {
        public ReadonlyLifecycleStateColumn() :
            base(@"State")
        {
            m_width = 100;
        }

        public override object GetColumnValue(Request.Foundation.Currency.IEntity entity)
        {
            FileVersion file = entity as FileVersion;
            return file == null ? null : file.LifecycleInfo.StateName;
        }
    }
}
