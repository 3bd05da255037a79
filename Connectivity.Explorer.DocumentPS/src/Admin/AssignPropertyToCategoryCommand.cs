/*
 * Runs the admin workflow that lets a user choose which user-defined property definitions belong
 * to an entity category. DoAssignCategory sends two GetPropertyDefinitions requests through the
 * shared connection and request executor. The first returns the user-defined definitions of the
 * category's entity class and seeds the available list; the second is filtered to the category and
 * seeds the assigned list. Both lists are wrapped in PropertyDefinitionBehavior objects and handed
 * to an AssignCategoryDialog. When the dialog closes with OK and IsAssignmentChanged finds a
 * difference, the chosen definitions' ids are sent in one SetCategoryPropertyDefinitions request.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Requests.Categories;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// This class is the command that handles the workflow for assigning
    /// property definitions to category.
    /// </summary>
    public class AssignPropertyToCategoryCommand
    {
        /// <summary>
        /// Performs the Assignment of properties.
        /// </summary>
        /// <param name="category">The category item.</param>
        public void DoAssignCategory(EntityCategory category)
        {
            // Compare the assigned properties to see if the properties of assignment 
            // have been changed.
            GetPropertyDefinitions act =
                new GetPropertyDefinitions(ConnectionManager.Instance.Connection, category.AssociatedEntityClass.Id);
            // Inactive definitions are kept and internal ones dropped. Here assignedProps holds
            // the whole user-defined pool for the entity class, and that pool fills the dialog's
            // available list below.
            act.FilterByUserDefinedOnly = true;
            act.FilterByActive = false;
            act.OmitInternalPropdefs = true;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(act);
            IList<PropertyDefinition> assignedProps = new List<PropertyDefinition>(act.Result.Values);

            GetPropertyDefinitions propDefReq =
                new GetPropertyDefinitions(ConnectionManager.Instance.Connection, category.AssociatedEntityClass.Id);
            propDefReq.FilterByActive = false;
            // Restricting to the category, with inactive definitions included, yields the current
            // assignment. This snapshot is kept in origialAssignedProps so the dialog result can
            // be compared with it later.
            propDefReq.CategoryFilter = category;
            RequestRuntimeManager.Instance.RequestExecutor.Execute(propDefReq);
            IList<PropertyDefinition> origialAssignedProps = new List<PropertyDefinition>();
            foreach (PropertyDefinition propDef in propDefReq.Result.Values)
            {
                origialAssignedProps.Add(propDef);
            }

            // Get available properties
            List<PropertyDefinitionBehavior> available = new List<PropertyDefinitionBehavior>();
            foreach (PropertyDefinition propDef in assignedProps)
            {
                available.Add(new PropertyDefinitionBehavior(propDef));
            }

            // Get assigned properties
            List<PropertyDefinitionBehavior> assigned = new List<PropertyDefinitionBehavior>();
            foreach (PropertyDefinition propDef in origialAssignedProps)
            {
                assigned.Add(new PropertyDefinitionBehavior(propDef));
            }

            // Version is not available on File category.
            bool filterVersion = category.AssociatedEntityClass.Id == "FILE";

            // Construct the assignment dialog
            using (AssignCategoryDialog assignDialog = new AssignCategoryDialog(
                category.Name, 
                available, 
                assigned, 
                null, 
                filterVersion))
            {
                assignDialog.AvailableListDescripton = Resource.AssignCategoryDialog_AvailableLabelText;
                assignDialog.AvailableColumnCaption = Resource.AssignCategoryDialog_AvailableGrid_ColumnCaption;
                assignDialog.AssignedListDescription = Resource.AssignCategoryDialog_AssignedLabelText;
                assignDialog.AssignedColumnCaption = Resource.AssignCategoryDialog_AssignedGrid_ColumnCaption;
                assignDialog.HelpKeyword = "ID_prop_assignCategory.htm";
                // Only an OK result leads to any change, and cancelling returns with no request
                // sent. The using block disposes the dialog in either case.
                if (assignDialog.ShowDialog() == DialogResult.OK)
                {
                    // Check if the assigned properties have been changed.
                    List<PropertyDefinition> afterAssignedProps = new List<PropertyDefinition>();
                    foreach (PropertyDefinitionBehavior behavior in assignDialog.AssignedBehaviors)
                    {
                        afterAssignedProps.Add(behavior.PropertyDefinition);
                    }

                    // Returning here skips the server call when the selection is unchanged or only
                    // reordered.
                    if (!this.IsAssignmentChanged(afterAssignedProps, origialAssignedProps))
                    {
                        return;
                    }

                    // Convert property collection to list property id collection.
                    List<long> propIds = new List<long>();
                    // The request carries the ids of the complete assigned list after editing, not
                    // only the added or removed ones.
                    foreach (PropertyDefinition propDef in afterAssignedProps)
                    {
                        propIds.Add(propDef.Id);
                    }

                    // Only this update is guarded. A failure is shown to the user and the method
                    // then returns normally, while errors from the two earlier reads propagate to
                    // the caller.
                    try
                    {
                        SetCategoryPropertyDefinitions request =
                            new SetCategoryPropertyDefinitions(ConnectionManager.Instance.Connection, category, propIds);
                        RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                    }
                    catch (System.Exception ex)
                    {
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Treats the assignment as changed when the counts differ or when any edited definition is
        /// not found in the original list by its Contains check; order is ignored. For example,
        /// original {A, B} and edited {B, A} have equal counts and both items are found, so the
        /// result is false. Edited {A, C} fails on C and returns true.
        /// </summary>
        private bool IsAssignmentChanged(List<PropertyDefinition> afterAssignedProps, IList<PropertyDefinition> origialAssignedProps)
        {
            if (afterAssignedProps.Count != origialAssignedProps.Count)
            {
                return true;
            }

            foreach (PropertyDefinition propDef in afterAssignedProps)
            {
                if (!origialAssignedProps.Contains(propDef))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// This class is wrapper of PropertyDefinition instance as a behavior.
    /// </summary>
    public class PropertyDefinitionBehavior
    {
        /// <summary>
        /// The PropertyDefinition instance.
        /// </summary>
        private PropertyDefinition m_propdef;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="propDef">The PropertyDefinition.</param>
        public PropertyDefinitionBehavior(PropertyDefinition propDef)
        {
            m_propdef = propDef;
        }

        /// <summary>
        /// Gets the PropertyDefinition.
        /// </summary>
        public PropertyDefinition PropertyDefinition
        {
            get
            {
                return m_propdef;
            }
        }

        /// <summary>
        /// Returns a string expresses this propertydefinitionBehavior.
        /// </summary>
        /// <returns>A string.</returns>
        public override string ToString()
        {
            // A wrapper built around a null definition shows as an empty string instead of
            // throwing.
            if (m_propdef == null)
            {
                return string.Empty;
            }

            return m_propdef.DisplayName;
        }
    }
}
