using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels.LoadGroup
{
    /// <summary>
    /// The group picker's model: the groups of a project, each under the model group it is
    /// attached to (a root group's parent id matches no group).
    /// </summary>
    public class SelectGroupsViewModel
    {
        public SelectGroupsViewModel(Document project)
        {
            ProjectName = project.Title;
            AllGroupData = new FilteredElementCollector(project).OfClass(typeof(Group)).Cast<Group>().Select(g => new GroupData(g)).ToList();
        }

        public string ProjectName { get; private set; }
        public List<GroupData> AllGroupData { get; private set; }

        /// <summary> One row of the group tree. </summary>
        public class GroupData
        {
            public GroupData(Group group)
            {
                Group = group;
                GroupId = group.Id.Value;
                ParentGroupId = group.AttachedParentId.Value;
                GroupName = group.Name;
                GroupType = group.GroupType?.Name;
                AttachedTo = group.Document.GetElement(group.AttachedParentId)?.Name;
            }

            public Group Group { get; private set; }
            public long GroupId { get; private set; }
            public long ParentGroupId { get; private set; }
            public string GroupName { get; private set; }
            public string GroupType { get; private set; }
            public string AttachedTo { get; private set; }
        }
    }
}
