/*
 * Shows a dialog for choosing which lifecycle definitions a category may use and which one is its
 * default, then writes the choices back. The constructor keeps the category and a lifecycle admin
 * model. OnExecute takes the full list from that model, the current assignments from a new
 * LifecycleRepository and the default from DocumentPSRequestWrappers, then fills the dialog. On OK
 * it passes the chosen list and default to the model's UpdateLifecycleDefinitionsOnCategory. A
 * failed update is shown as an error instead of being thrown.
 */
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Explorer.DocumentPS.Properties;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	public class LifecycleAssignCategoryCommand : ExplorerCommand
	{
		EntityCategory m_category;
		AdminLifecycleDefinition m_adminLifecycleDefinition;

		public LifecycleAssignCategoryCommand(EntityCategory entityCategory, AdminLifecycleDefinition model)
		{
			m_category = entityCategory;
			// A null model is replaced by a new AdminLifecycleDefinition, so OnExecute can read
			// AllLifecycleDefinitions and NoneDefinition without a null check.
			if (model != null)
			{
				m_adminLifecycleDefinition = model;
			}
			else
			{
				m_adminLifecycleDefinition = new AdminLifecycleDefinition();
			}
		}

		public override void OnExecute(ExplorerCommandContext context)
		{
			// True for four entity class ids, custom entities and items as well as files and
			// folders; the value goes to the dialog as its last argument.
			bool isFileOrFolderCategory = m_category.AssociatedEntityClass.Id == "FILE" ||
										  m_category.AssociatedEntityClass.Id == "FLDR" ||
										  m_category.AssociatedEntityClass.Id == "CUSTENT" ||
										  m_category.AssociatedEntityClass.Id == "ITEM";

			var allLifecycleDefinitions = m_adminLifecycleDefinition.AllLifecycleDefinitions;

			LifecycleRepository repos = new LifecycleRepository();
			var assignedLifecycleDefinitions = repos.GetAssignedLifecycleOfCategory(m_category);
			var defaultLifecyleDef = DocumentPSRequestWrappers.GetDefaultLifecycleDefinitionOfCategory(m_category);
			AssignCategoryDialog assignCategoryDialog = new AssignCategoryDialog(m_category.Name,
				allLifecycleDefinitions, assignedLifecycleDefinitions, defaultLifecyleDef,
				m_adminLifecycleDefinition.NoneDefinition, isFileOrFolderCategory);

			assignCategoryDialog.AvailableColumnCaption = Resource.AssignLifecycleDialog_ColumnCaption;
			assignCategoryDialog.AssignedColumnCaption = Resource.AssignLifecycleDialog_ColumnCaption;
			assignCategoryDialog.InstructionsText = Resource.AssignLifecycleDialog_Intruction;
			assignCategoryDialog.AvailableListDescripton = Resource.AssignLifecycleDialog_AllDefs;
			assignCategoryDialog.AssignedListDescription = Resource.AssignLifecycleDialog_AssignDefs;
			assignCategoryDialog.UseDefaultButton = true;
			assignCategoryDialog.HelpKeyword = "ID_life_assignCategory.htm";

			if (assignCategoryDialog.ShowDialog() == DialogResult.OK)
			{
				System.Collections.Generic.List<LifecycleDefinition> afterAssignLifeDefs = new System.Collections.Generic.List<LifecycleDefinition>();
				// The foreach casts each entry of AssignedBehaviors to LifecycleDefinition, so an
				// entry of any other type throws here.
				foreach (LifecycleDefinition lifecycle in assignCategoryDialog.AssignedBehaviors)
				{
					afterAssignLifeDefs.Add(lifecycle);
				}
				LifecycleDefinition defaultLifecycle = assignCategoryDialog.DefaultBehavior as LifecycleDefinition; // may be null or NoneDefinition

				try
				{
					// Nothing is compared with the earlier assignment first, so the update runs on
					// every OK, even when nothing was changed.
					this.m_adminLifecycleDefinition.UpdateLifecycleDefinitionsOnCategory(this.m_category, afterAssignLifeDefs, defaultLifecycle);
				}
				catch (System.Exception ex)
				{
					Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
				}
			}
		}
	}
}
