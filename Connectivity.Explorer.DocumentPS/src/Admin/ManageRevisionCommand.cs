/*
 * Holds two commands for the revision schemes of a category. ManageRevisionCommand builds one
 * RevisionRepository, wraps it in a RevisionManager and gives both to a modal
 * RevisionManagerDialog, which is disposed when it closes. RevisionAssignCategoryCommand loads all
 * schemes plus the category's assigned and default schemes and lets the user change them in an
 * AssignCategoryDialog. It saves through FoundationRequestWrapper only when the choices differ
 * from what was loaded, and its Execute reports whether a save succeeded.
 */
using System.Linq;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Explorer.DocumentPS.Properties;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	public class ManageRevisionCommand
	{
		EntityCategory m_category;

		/// <summary>
		/// Leaves m_category null, and Execute passes it to the dialog as it is.
		/// </summary>
		public ManageRevisionCommand()
		{
		}

		public ManageRevisionCommand(EntityCategory category)
		{
			m_category = category;
		}

		public void Execute()
		{
			var repository = new RevisionRepository();
			var manager = new RevisionManager(repository);

			// The dialog and the manager share the same repository instance.
			using (var managerDialog = new RevisionManagerDialog(manager, m_category, repository))
			{
				managerDialog.ShowDialog();
			}
		}
	}

	public class RevisionAssignCategoryCommand
	{
		public RevisionAssignCategoryCommand(EntityCategory category)
		{
			this.m_category = category;
		}

		public bool Execute()
		{
			bool IsFileCategory = m_category.AssociatedEntityClass.Id == "FILE";

			var repository = new RevisionRepository();
			var allRevisionSchemes = repository.AllRevisionSchemes;

			// The loaded values go into fields, not locals, so IsAssignmentChanged can compare the
			// dialog's result against them after the dialog closes.
			m_assignedRevisionSchemes = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetAssignedRevisionsOfCategory(m_category);
			m_defaultRevisionScheme = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetDefaultRevisionOfCategory(m_category);

			using (var assignCategoryDialog = new AssignCategoryDialog(m_category.Name, allRevisionSchemes, m_assignedRevisionSchemes, m_defaultRevisionScheme, RevisionScheme.NullRevisionScheme, IsFileCategory))
			{
				assignCategoryDialog.HelpKeyword = "ID_rev_assignCategory.htm";
				assignCategoryDialog.AvailableListDescripton = Resource.RevisionAssignCategoryCommand_AvailableListDescripton;
				assignCategoryDialog.AssignedListDescription = Resource.RevisionAssignCategoryCommand_AssignedListDescription;
				assignCategoryDialog.AvailableColumnCaption = Resource.RevisionAssignCategoryCommand_ColumnCaption;
				assignCategoryDialog.AssignedColumnCaption = Resource.RevisionAssignCategoryCommand_ColumnCaption;
				assignCategoryDialog.InstructionsText = Resource.RevisionAssignCategoryCommand_InstructionsText;
				assignCategoryDialog.UseDefaultButton = true;

				if (assignCategoryDialog.ShowDialog() == DialogResult.OK)
				{
					System.Collections.IList afterAssignedRevisions = assignCategoryDialog.AssignedBehaviors;
					RevisionScheme newDefaultRevision = assignCategoryDialog.DefaultBehavior as RevisionScheme;

					if (!IsAssignmentChanged(afterAssignedRevisions, newDefaultRevision))
						return false;

					// The fields take the new values before the save, so if the save throws they
					// keep them while Execute returns false.
					m_assignedRevisionSchemes = afterAssignedRevisions.Cast<RevisionScheme>().ToList();

					m_defaultRevisionScheme = newDefaultRevision;

					try
					{
						Connectivity.Explorer.Foundation.FoundationRequestWrapper.AssignRevisionSchemesToCategory(m_assignedRevisionSchemes, m_defaultRevisionScheme, m_category);
					}
					catch (System.Exception ex)
					{
						Library.ShowError(ex, null);
						return false;
					}
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reports a change when the count or the default differs, otherwise when any chosen scheme
		/// is missing from the loaded list. Order is ignored: loaded [A, B] and chosen [B, A] with
		/// the same default give false, so Execute returns false without saving.
		/// </summary>
		bool IsAssignmentChanged(System.Collections.IList afterAssignedRevisions, RevisionScheme defaultRevision)
		{
			if (afterAssignedRevisions.Count != m_assignedRevisionSchemes.Count
				|| !defaultRevision.Equals(m_defaultRevisionScheme))
				return true;

			foreach (RevisionScheme revisionScheme in afterAssignedRevisions)
			{
				if (!m_assignedRevisionSchemes.Contains(revisionScheme))
					return true;
			}

			return false;
		}

		System.Collections.Generic.List<RevisionScheme> m_assignedRevisionSchemes;
		EntityCategory m_category;
		RevisionScheme m_defaultRevisionScheme;
	}
}
