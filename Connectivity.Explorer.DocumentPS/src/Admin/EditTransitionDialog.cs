using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraEditors.Controls;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Foundation;
using DevExpress.XtraGrid.Views.Base;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using System.Reflection;
using DevExpress.XtraTab;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	/// <summary>
	/// Dialog that allows editing of a lifecycle transition
	/// </summary>
	public partial class EditTransitionDialog : XtraExplorerDialog
	{
		#region Feilds

		/// <summary>
		/// Stores the transition being edited
		/// </summary>
		private ViewModel.EditTransition m_editTransition;

		/// <summary>
		/// Stores l the property provider that the Conditions and criteria expressions can use
		/// </summary>
		private PropertyProvider m_propertyProvider;

		/// <summary>
		/// Strores the file properties provider required for Peer Review conditional relations
		/// </summary>
		private PropertyProvider m_filePropertyProvider;
		/// <summary>
		/// Holds the mapping between strings used in the display and the enums
		/// </summary>
		private Dictionary<string, BumpRevisionEnum> m_stringToBumpRevisionEnum;

		/// <summary>
		/// Holds the mapping between the enums and the strings used in display
		/// </summary>
		private Dictionary<BumpRevisionEnum, string> m_bumpRevisionEnumTostring;

		/// <summary>
		/// Holds the flag to check if the criteria tab has been initialized or not
		/// </summary>
		private bool m_bIsCriteriaPopulated = false;

		/// <summary>
		/// Holds the flag to check if the action tab has been initialized or not
		/// </summary>
		private bool m_bIsActionPopulated = false;

		/// <summary>
		/// Holds the flag to check if the custom job type tab has been initialized or not
		/// </summary>
		private bool m_bIsCustomJobTypePopulated = false;

		/// <summary>
		/// Holds the flag to check if the security tab has been initialized or not
		/// </summary>
		private bool m_bIsSecurityPopulated = false;

		/// <summary>
		/// Holds the flag to check if the peer review tab has been initialized or not
		/// </summary>
		private bool m_bIsPeerReviewPopulated = false;

		/// <summary>
		/// Key of the bump revision action
		/// </summary>
		private readonly string m_bumpRevActionKey = "BumpRevision";

		/// <summary>
		/// Key of the sync properties job action
		/// </summary>
		private readonly string m_syncPropActionKey = "SyncPropertiesJob";

		/// <summary>
		/// Key of the item file security action
		/// </summary>
		private readonly string m_itemFileSecurityActionKey = "ItemFileSecurity";

		/// <summary>
		/// Key of the item file links are up to date action
		/// </summary>
		private readonly string m_itemFileLinksAreUpToDateActionKey = "ItemFileLinksAreUpToDate";

		/// <summary>
		/// Key of the item file links are released action
		/// </summary>
		private readonly string m_itemFileLinksAreReleasedActionKey = "ItemFileLinksAreReleased";
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="EditTransitionDialog"/> class
		/// </summary>
		/// <param name="model">model of the transition being edited</param>
		public EditTransitionDialog(ViewModel.EditTransition model)
		{
			this.InitializeComponent();

			this.m_editTransition = model;

			// The designer leaves entity class filtering off, and it is turned on here so criteria
			// can be limited by entity class.
			m_advancedConditionBuilder.SupportsEntityClassFilter = true;

			Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);

		}

		/// <summary>
		/// Entity types shown in the actions grid.
		/// </summary>
		private EntityTypes EntityTypesFilter { get; set; }

		/// <summary>
		/// Gets a value describing whether this is a Professional capbilities mode
		/// </summary>
		private bool IsProfessional
		{
			get
			{
				// The Items capability is queried once and cached for the life of the dialog.
				if (!m_isProfessional.HasValue)
				{
					m_isProfessional = ExplorerApp.Application.Capabilities.IsCapabilitySupported("Items");
				}
				return m_isProfessional.Value;
			}
		}
		private bool? m_isProfessional;

		/// <summary>
		/// File types available in Action tab.
		/// </summary>
		[Flags]
		public enum EntityTypes
		{
			All = 0b00001,
			Files = 0b00010,
			Folders = 0b00100,
			CustomEntities = 0b01000,
			Items = 0b10000,
		}

		/// <summary>
		/// View model for displaying entity types in the Actions filter drop-down.
		/// </summary>
		internal sealed class ActionsFilter
		{
			public ActionsFilter(string filterString, EntityTypes supportedTypes)
			{
				FilterString = filterString;
				SupportedEntityTypes = supportedTypes;
			}

			public override string ToString()
			{
				return FilterString;
			}

			public string FilterString { get; set; }
			public EntityTypes SupportedEntityTypes { get; set; }
		}

		private Dictionary<EntityTypes, string> m_filterTypesToString;

		/// <summary>
		/// Populates the dropdown list.
		/// </summary>
		private void PopulateFilter()
		{
			m_filterTypesToString = new Dictionary<EntityTypes, string>()
			{
				{ EntityTypes.All, Resource.EntityTypeAll },
				{ EntityTypes.Files, Resource.EntityTypeFiles },
				{ EntityTypes.Folders, Resource.EntityTypeFolders }
			};

			if (IsProfessional)
			{
				m_filterTypesToString.Add(EntityTypes.CustomEntities, Resource.EntityTypeCustomEntities);
				m_filterTypesToString.Add(EntityTypes.Items, Resource.EntityTypeItems);
			}

			// CustomEntities and Items must be filtered out when not Professional, since they have
			// no entry in m_filterTypesToString and the indexer would throw.
			m_actionsFilterComboBox.Properties.Items.AddRange(
				Enum.GetValues(typeof(EntityTypes))
				.OfType<EntityTypes>()
				.ToList()
				.Where(
					type => (type != EntityTypes.Items && type != EntityTypes.CustomEntities) || IsProfessional
				)
				.Select(
					type => new ActionsFilter(m_filterTypesToString[type], type)
				)
				.ToList());

			// Subscribing before setting the index makes the change from -1 to 0 raise the
			// handler, which builds the action grid with the All filter.
			m_actionsFilterComboBox.SelectedIndexChanged += m_actionsFilterComboBox_SelectedIndexChanged;
			m_actionsFilterComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Initializes the components in the dialog
		/// <example>Initializes the list of categories because we don't want those to be loaded until this task is run</example>
		/// </summary>
		private void Initialize()
		{
			EntityTypesFilter = EntityTypes.All;
			//Set the dialog text
			Text = Resource.EditTransitionDialogName;

			//Attach the event handler for tab control
			m_tabControl.SelectedPageChanged += new TabPageChangedEventHandler(m_tabControl_SelectedPageChanged);

			PopulateFilter();
		}

		/// <summary>
		/// Event handler for the <see cref="m_actionsFilterComboBox"/>.
		/// </summary>
		private void m_actionsFilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			var selected = m_actionsFilterComboBox.SelectedItem as ActionsFilter;

			EntityTypesFilter = selected.SupportedEntityTypes;

			//refresh actions data source; it should not have a selected row
			m_actionGridView.FocusedRowChanged -= m_actionGridView_FocusedRowChanged;

			// This writes the current grid into ChangedTransition before the grid is rebuilt,
			// because GenerateActionGridDataSource reads its state back from there. Without it,
			// edits to rows that the new filter hides would be lost. Until the action tab is
			// populated, it does nothing.
			UpdateTransitionFromActions();

			InitializeAction();
		}


		/// <summary>
		/// Function th initialize the text box with previouse  from and to state 
		/// </summary>
		private void InitTextBox()
		{
			m_txtFromState.Text = m_editTransition.FromStateName;
			m_txtToState.Text = m_editTransition.ToStateName;

			m_pictureBox.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ArrowRight);
			m_pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;

			m_InfoIcon.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Information);
			m_InfoIcon.SizeMode = PictureBoxSizeMode.CenterImage;
		}

		/// <summary>
		/// Function to show the existing criteria if there from the transition to edit
		/// </summary>
		private void InitCriteria()
		{
			m_advancedConditionBuilder.SearchForLabel = string.Empty;
			m_advancedConditionBuilder.CriteriaPrompt = Resource.EditTransition_CriteriaPrompt;

			m_advancedConditionBuilder.MaxNumberOfTextChars = 255;
			InitConditionControl();


            // Only file, folder, custom-entity and item providers feed the criteria builder. Each
            // is reloaded so the definitions are current before merging.
            IEnumerable<PropertyProvider> providerManagerProviders = ExplorerApp.PropertyManager.Providers.Where
                (p => p is FileObjectTypePropertyProvider || p is FolderPropertyProvider || p is CustomEntityObjectTypePropertyProvider || p.Name == Connectivity.Explorer.Document.Resource.IDS_ITEMS);
            MultiPropertyProvider multiProvider = new MultiPropertyProvider(typeof(IExplorerObject));

			// m_propertyProvider must be assigned before CreateSearchConditions, which converts
			// the stored conditions through it.
			m_propertyProvider = multiProvider;

            foreach (PropertyProvider propertyProvider in providerManagerProviders)
            {
                propertyProvider.ReloadDefinitions();
                multiProvider.Providers.Add(propertyProvider);
            }

			// ToList takes a copy because the loop removes entries from the same Definitions
			// dictionary, and changing a dictionary while enumerating it throws. List-typed
			// properties are left out of the criteria builder.
			foreach (PropertyDefinition propDef in multiProvider.Definitions.Values.Where(propDef => propDef != null && propDef.DataType == PropertyDefinition.EDataType.List).ToList())
			{
				m_propertyProvider.Definitions.Remove(propDef.SystemName);
			}

			m_advancedConditionBuilder.Provider = m_propertyProvider;

			SearchCondition[] searchCondition = this.CreateSearchConditions();
			if (searchCondition != null) { m_advancedConditionBuilder.AddCriteria(searchCondition); }
		}



		/// <summary>
		/// Function to add the actions to the grid based on transition
		/// </summary>
		private void InitializeAction()
		{
			//Generate bumpRevision pairs
			GenerateBumpRevisionPairs();

			//Attach load event
			//This is done here and not in the initialize, because the load event in 
			//the grid control control will activate binding, everytime we call the 
			//clear function in the criteria tab.
			m_actionGridView.FocusedRowChanged += new FocusedRowChangedEventHandler(m_actionGridView_FocusedRowChanged);

			// set the datasource before creating the grid columns and rows
			m_actionGridControl.BeginUpdate();
			// Field names are set before the data source is assigned, so the columns bind to
			// ActionHelper.ActionString and ActionHelper.IsChecked on the first load.
			m_actionColumn.FieldName = "ActionString";
			m_checkBoxColumn.FieldName = "IsChecked";
			m_actionGridControl.DataSource = GenerateActionGridDataSource();
			m_actionGridControl.EndUpdate();

		}

		/// <summary>
		/// Initializes the dictionary
		/// </summary>
		private void GenerateBumpRevisionPairs()
		{
			//Initialize from string to BumpRevisionEnum
			m_stringToBumpRevisionEnum = new Dictionary<string, BumpRevisionEnum>();
			// The map is rebuilt on every grid refresh. Add throws if two bump resource strings
			// are equal, and the display text must map back to exactly one level.
			m_stringToBumpRevisionEnum.Add(Resource.transitionActionBumpRevisionValue_BumpPrimary, BumpRevisionEnum.BumpPrimary);
			m_stringToBumpRevisionEnum.Add(Resource.transitionActionBumpRevisionValue_BumpSecondary, BumpRevisionEnum.BumpSecondary);
			m_stringToBumpRevisionEnum.Add(Resource.transitionActionBumpRevisionValue_BumpTertiary, BumpRevisionEnum.BumpTertiary);

			//Initialize from BumpRevisionEnum to string
			m_bumpRevisionEnumTostring = new Dictionary<BumpRevisionEnum, string>();
			m_bumpRevisionEnumTostring.Add(BumpRevisionEnum.BumpPrimary, Resource.transitionActionBumpRevisionValue_BumpPrimary);
			m_bumpRevisionEnumTostring.Add(BumpRevisionEnum.BumpSecondary, Resource.transitionActionBumpRevisionValue_BumpSecondary);
			m_bumpRevisionEnumTostring.Add(BumpRevisionEnum.BumpTertiary, Resource.transitionActionBumpRevisionValue_BumpTertiary);
		}


		/// <summary>
		/// All is its own bit (1), not the union of the other flags, so it must be tested by
		/// equality first. Example: with the filter set to Folders (0b00100), a Files|Items row
		/// (0b10010) masks to 0 and is hidden. A CustomEntities|Folders row (0b01100) masks to
		/// 0b00100 and is shown.
		/// </summary>
		private bool FilteredOn(EntityTypes types)
		{
			if (EntityTypesFilter == EntityTypes.All) return true;
			if ((EntityTypesFilter & types) == 0) return false;
			return true;
		}

		/// <summary>
		/// Generates the datasource for the grid
		/// </summary>
		/// <returns>The list of actions to popluate the grid</returns>
		private List<ActionHelper> GenerateActionGridDataSource()
		{
			List<ActionHelper> data = new List<ActionHelper>();

			LifecycleTransition transition = m_editTransition.ChangedTransition;

			ActionHelper actionHelper;

			var types = EntityTypes.Files | EntityTypes.Items;

			if (FilteredOn(types))
			{
				#region BumpAction
				actionHelper = new ActionHelper(types);
				actionHelper.TypeString = m_bumpRevActionKey;

				//Set the value for BumpRevision dropdown
				if (transition.BumpRevision == BumpRevisionEnum.NoChange)
				{
					//No bump value was set in the lifecyle
					//So we set a default value of BumpPrimary and mark it unchecked
					actionHelper.ActionString = m_bumpRevisionEnumTostring[BumpRevisionEnum.BumpPrimary];
					actionHelper.IsChecked = false;
				}
				else
				{
					//Bump value is set in the lifecycle
					//So mark the check box as checked
					actionHelper.ActionString = m_bumpRevisionEnumTostring[transition.BumpRevision];
					actionHelper.IsChecked = true;
				}
				data.Add(actionHelper);
				#endregion
			}

			types = EntityTypes.Files;

			//new action: special case of "SyncPropertiesJob" for JobProcessor capabilities);
			if (ExplorerApp.Application.Capabilities.IsCapabilitySupported("Job Server") && FilteredOn(types))
			{
				actionHelper = new ActionHelper(types);
				actionHelper.flags = transition.SyncPropJobOption;
				actionHelper.ActionString = Resource.TransitionSyncPropJobText;
				actionHelper.TypeString = m_syncPropActionKey;
				// The row is checked when the option is above Never. Its flags hold the exact
				// option, so that it is kept through uncheck and recheck.
				actionHelper.IsChecked = transition.SyncPropJobOption > (int)SyncPropJobEnum.Never;
				data.Add(actionHelper);
			}

			if (FilteredOn(types))
			{
				#region CheckAllReferencedDependentFilesAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckDepChildFilesReleased;
				// For most rows the TypeString is the localised action text itself.
				// UpdateTransitionFromActions and GetTransitionActions match on that same
				// resource, so the two must use the same string.
				actionHelper.TypeString = Resource.transitionActionCheckDepChildFilesReleased;
				actionHelper.IsChecked = transition.CheckDepChildFilesReleased;
				data.Add(actionHelper);
				#endregion
			}

            types = EntityTypes.Folders;
			if (FilteredOn(types))
			{
				#region CheckAllReferencedDependentFoldersAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckDepChildFoldersReleased;
				actionHelper.TypeString = Resource.transitionActionCheckDepChildFoldersReleased;
				actionHelper.IsChecked = transition.CheckDepChildFoldersReleased;
				data.Add(actionHelper);
				#endregion

				#region CheckAllReferencedContainedFilesAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckContainedFilesReleased;
				actionHelper.TypeString = Resource.transitionActionCheckContainedFilesReleased;
				actionHelper.IsChecked = transition.CheckContainedFilesReleased;
				data.Add(actionHelper);
				#endregion
			}

            types = EntityTypes.CustomEntities | EntityTypes.Folders;
			// These rows appear only in Professional mode and when the filter covers custom
			// entities or folders.
			if (FilteredOn(types) && IsProfessional)
			{
				#region CheckAllLinkedFilesAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckLinkedFilesReleased;
				actionHelper.TypeString = Resource.transitionActionCheckLinkedFilesReleased;
				actionHelper.IsChecked = transition.CheckLinkedFilesReleased;
				data.Add(actionHelper);
				#endregion

				#region CheckAllLinkedFoldersAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckLinkedFoldersReleased;
				actionHelper.TypeString = Resource.transitionActionCheckLinkedFoldersReleased;
				actionHelper.IsChecked = transition.CheckLinkedFoldersReleased;
				data.Add(actionHelper);
				#endregion

				#region CheckAllLinkedCustomEntityAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckLinkedCustomEntitiesReleased;
				actionHelper.TypeString = Resource.transitionActionCheckLinkedCustomEntitiesReleased;
				actionHelper.IsChecked = transition.CheckLinkedCustomEntitiesReleased;
				data.Add(actionHelper);
				#endregion

				#region CheckAllLinkedItemsAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckLinkedItemsReleased;
				actionHelper.TypeString = Resource.transitionActionCheckLinkedItemsReleased;
				actionHelper.IsChecked = transition.CheckLinkedItemsReleased;
				data.Add(actionHelper);
				#endregion
			}

			const EntityTypes PARENT_SUPPORTED_ENTITY_TYPES = EntityTypes.Files | EntityTypes.Folders | EntityTypes.Items;
			if (FilteredOn(PARENT_SUPPORTED_ENTITY_TYPES))
			{
				#region CheckChildrenNotObsolete
				actionHelper = new ActionHelper(PARENT_SUPPORTED_ENTITY_TYPES);
				actionHelper.ActionString = Resource.transitionActionCheckChildrenNotObsolete;
				actionHelper.TypeString = Resource.transitionActionCheckChildrenNotObsolete;
				actionHelper.IsChecked = transition.CheckChildrenNotObsolete;
				data.Add(actionHelper);
				#endregion
			}

            types = EntityTypes.Items;
            if (IsProfessional && FilteredOn(EntityTypes.Items))
			{
				#region CheckChildItemsAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckChildItemsAreReleased;
				actionHelper.TypeString = Resource.transitionActionCheckChildItemsAreReleased;
				actionHelper.IsChecked = transition.CheckChildItemsAreReleased;
				data.Add(actionHelper);
				#endregion

				#region CheckChildItemsHaveBeenReleased
				actionHelper = new ActionHelper(types);
				actionHelper.ActionString = Resource.transitionActionCheckChildItemsHaveBeenReleased;
				actionHelper.TypeString = Resource.transitionActionCheckChildItemsHaveBeenReleased;
				actionHelper.IsChecked = transition.CheckChildItemsHaveBeenReleased;
				data.Add(actionHelper);
				#endregion

				#region ItemFileLinksAreUpToDate
				actionHelper = new ActionHelper(types);
				actionHelper.flags = transition.ItemFileLinksAreUpToDate;
				actionHelper.ActionString = Resource.transitionActionItemFileLinksAreUpToDate;
				actionHelper.TypeString = m_itemFileLinksAreUpToDateActionKey;
				// As with sync properties, the check box reflects any value above Ignore, while
				// flags keep the chosen value.
				actionHelper.IsChecked = transition.ItemFileLinksAreUpToDate > (int)ItemFileLinkStatus.Ignore;
				data.Add(actionHelper);
				#endregion

				#region ItemFileLinksAreReleased
				actionHelper = new ActionHelper(types);
				actionHelper.flags = transition.ItemFileLinksAreReleased;
				actionHelper.ActionString = Resource.transitionActionCheckItemFileLinksAreReleased;
				actionHelper.TypeString = m_itemFileLinksAreReleasedActionKey;
				actionHelper.IsChecked = transition.ItemFileLinksAreReleased > (int)ItemFileLinkStatus.Ignore;
				data.Add(actionHelper);
				#endregion
			}

			return data;
		}

		#region SecurityTab

		/// <summary>
		/// Function to initialize the security tab.
		/// </summary>
		private void InitializeSecurity()
		{
			try
			{
				if (m_editTransition != null && m_editTransition.ChangedTransition != null)
				{
					LifecycleTransition changedTransition = m_editTransition.ChangedTransition;

					// The tab control edits the ACL held by the model, and OK later reads
					// EditedStateACE from it.
					m_securityTabControl.OrigStateACE = m_editTransition.ChangedTransitionACL;
					m_securityTabControl.PopulateImageColumn = false;
					m_securityTabControl.UseStateOrTransitionBasedSecurity = changedTransition.UseTransitionBasedSecurity;
					// populate the permission drop down
					List<string> perms = new List<string>();
					perms.Add(Resource.Transition_ACE_Allow);
					perms.Add(Resource.Transition_ACE_Deny);
					m_securityTabControl.PermissionList = perms;
					m_securityTabControl.DefaultPermission = Resource.Transition_ACE_Allow;

					m_securityTabControl.Populate();
				}
			}
			catch (Exception ex)
			{
				Library.ShowError(ex);
				// On failure, the error is shown and the security control is disabled, so the rest
				// of the dialog stays usable.
				m_securityTabControl.Enable = false;
			}
		}

		#endregion

		/// <summary>
		/// Function to initialize the peer review tab.
		/// </summary>
		private void InitPeerReview()
		{
			//Initialize the condition control for peer review  rules
			InitPeerReviewConditionControl();

			//Initialize the properties
			IEnumerable<PropertyProvider> providerManagerProviders = ExplorerApp.PropertyManager.Providers;
			// Peer review rules use only the first file property provider; if none exists, the
			// control gets null.
			m_filePropertyProvider = providerManagerProviders.FirstOrDefault(p => p is FileObjectTypePropertyProvider);

			m_peerReviewControl.Provider = m_filePropertyProvider;

			//Initialize the values
			LifecycleTransition transition = m_editTransition.ChangedTransition;
			m_peerReviewControl.SetPeerReviewRuleset(transition.PeerReviewRules);
			m_peerReviewControl.ShowHelp += this.PeerReviewControlOnShowHelp;
		}

		private void PeerReviewControlOnShowHelp(object sender, EventArgs e)
		{
			this.ShowHelp();
		}
		/// <summary>
		/// Initializes the conditional text relation criterion controller for peer review rules
		/// </summary>
		private void InitPeerReviewConditionControl()
		{
			//Get the search comparer list for the search condition
			IList<SearchComparer> searchComparerList = m_peerReviewControl.GetSearchComparerList(ConditionType.Property);

			//Insert the required items into the list
			InsertConditionToControl(searchComparerList, 2, SearchType.NumericallyGreater);
			InsertConditionToControl(searchComparerList, 3, SearchType.NumericallyLess);
			InsertConditionToControl(searchComparerList, 4, SearchType.NumericallyGreaterOrEqual);
			InsertConditionToControl(searchComparerList, 5, SearchType.NumericallyLessOrEqual);

			//Remove the unnecessary items from the list
			RemoveConditionFromControl(searchComparerList, SearchType.Begins);
			RemoveConditionFromControl(searchComparerList, SearchType.Ends);

			//Get the search comparer list for the search condition
			IList<SearchComparer> searchComparerListForday = m_peerReviewControl.GetSearchComparerList(ConditionType.DaySum);

			//Remove the unnecessary items from the list
			RemoveConditionFromControl(searchComparerListForday, SearchType.Contains);
			RemoveConditionFromControl(searchComparerListForday, SearchType.Empty);
			RemoveConditionFromControl(searchComparerListForday, SearchType.EqualsValue);
			RemoveConditionFromControl(searchComparerListForday, SearchType.NotEqual);
			RemoveConditionFromControl(searchComparerListForday, SearchType.NotEmpty);
			RemoveConditionFromControl(searchComparerListForday, SearchType.DaysAfter);
			RemoveConditionFromControl(searchComparerListForday, SearchType.DaysPrior);

			//Get the search comparer list for the search condition
			IList<SearchComparer> searchComparerListForSelect = m_peerReviewControl.GetSearchComparerList(ConditionType.SelectedPropertyOwner);

			//Remove the unnecessary items from the list
			searchComparerListForSelect.Clear();
		}


		/// <summary>
		/// Function to initialize the customJobTypes tab.
		/// </summary>
		private void InitializeCustomJobType()
		{
			try
			{
				if (m_editTransition != null && m_editTransition.ChangedTransition != null)
				{
					m_customJobTypesTabControl.CustomJobTypeList = m_editTransition.ChangedCustomJobTypeList;
					m_customJobTypesTabControl.Populate();
				}
			}
			catch (Exception ex)
			{
				// On failure, the error is shown and the job type control is disabled rather than
				// closing the dialog.
				Library.ShowError(ex);
				m_customJobTypesTabControl.Enable = false;
			}
		}

		/// <summary>
		/// function to decide which tab to populate
		/// </summary>
		private void PopulateTabs()
		{
			// These indices follow the order of TabPages in the designer. Each tab is initialised
			// at most once, on first selection, and its flag is set only after the init call
			// returns.
			switch (m_tabControl.SelectedTabPageIndex)
			{
				case 0:
					if (m_bIsCriteriaPopulated == false)
					{
						this.InitCriteria();
						m_bIsCriteriaPopulated = true;
					}
					break;

				case 1:
					if (m_bIsActionPopulated == false)
					{
						this.InitializeAction();
						m_bIsActionPopulated = true;
					}
					break;

				case 2:
					if (m_bIsCustomJobTypePopulated == false)
					{
						this.InitializeCustomJobType();
						m_bIsCustomJobTypePopulated = true;
					}
					break;

				case 3:
					if (m_bIsSecurityPopulated == false)
					{
						this.InitializeSecurity();
						m_bIsSecurityPopulated = true;
					}
					break;

				case 4:
					if (m_bIsPeerReviewPopulated == false)
					{
						this.InitPeerReview();
						m_bIsPeerReviewPopulated = true;
					}
					break;
			}

		}

		/// <summary>
		/// initialize the ConditionBuilder control
		/// Add additional condition to the control.
		/// </summary>
		private void InitConditionControl()
		{
			m_advancedConditionBuilder.SearchForLabel = string.Empty;
			m_advancedConditionBuilder.CriteriaPrompt = string.Empty;

			m_advancedConditionBuilder.DuplicateConditionErrorMessage = Resource.DuplicateConditionErrorMessage_Transition;

			//Get the search comparer list for the search condition
			IList<SearchComparer> searchComparerList = m_advancedConditionBuilder.GetSearchComparerList(ConditionType.Property);

			//Insert the required items into the list
			InsertConditionToControl(searchComparerList, 2, SearchType.NumericallyGreater);
			InsertConditionToControl(searchComparerList, 3, SearchType.NumericallyLess);
			InsertConditionToControl(searchComparerList, 4, SearchType.NumericallyGreaterOrEqual);
			InsertConditionToControl(searchComparerList, 5, SearchType.NumericallyLessOrEqual);

			//Remove the unnecessary items from the list
			RemoveConditionFromControl(searchComparerList, SearchType.Begins);
			RemoveConditionFromControl(searchComparerList, SearchType.Ends);

			//Get the search comparer list for the search condition
			IList<SearchComparer> searchComparerListForday = m_advancedConditionBuilder.GetSearchComparerList(ConditionType.DaySum);

			//Remove the unnecessary items from the list
			RemoveConditionFromControl(searchComparerListForday, SearchType.Contains);
			RemoveConditionFromControl(searchComparerListForday, SearchType.Empty);
			RemoveConditionFromControl(searchComparerListForday, SearchType.EqualsValue);
			RemoveConditionFromControl(searchComparerListForday, SearchType.NotEqual);
			RemoveConditionFromControl(searchComparerListForday, SearchType.NotEmpty);
			RemoveConditionFromControl(searchComparerListForday, SearchType.DaysAfter);
			RemoveConditionFromControl(searchComparerListForday, SearchType.DaysPrior);

			//Get the search comparer list for the search condition
			IList<SearchComparer> searchComparerListForSelect = m_advancedConditionBuilder.GetSearchComparerList(ConditionType.SelectedPropertyOwner);

			//Remove the unnecessary items from the list
			searchComparerListForSelect.Clear();
		}

		/// <summary>
		/// Inserts conditional text relation criterion to the list 
		/// </summary>
		/// <param name="comparers"> List of current conditional text criterion</param>
		/// <param name="index">Index in the array, where the condition needs to be added.</param>
		/// <param name="searchType"> Condition that needs to be added to the list </param>
		private void InsertConditionToControl(IList<SearchComparer> comparers, int index, SearchType searchType)
		{
			// Insertion happens only if the comparer is absent, so repeated calls do not duplicate
			// it. Callers insert at ascending indices 2 to 5, so the four numeric comparers end up
			// next to each other. The list must already hold at least index items.
			if (comparers != null && !comparers.Contains(SearchParametersBase.AvailableComparisons.Find(searchType)))
			{
				comparers.Insert(index, SearchParametersBase.AvailableComparisons.Find(searchType));
			}
		}

		/// <summary>
		/// Remove a conditional text relation criterion from the list
		/// </summary>
		/// <param name="comparers">List from which we remove the criterion</param>
		/// <param name="searchType">Condition that needs to be removed</param>
		private void RemoveConditionFromControl(IList<SearchComparer> comparers, SearchType searchType)
		{
			if (comparers != null && comparers.Contains(SearchParametersBase.AvailableComparisons.Find(searchType)))
			{
				comparers.Remove(SearchParametersBase.AvailableComparisons.Find(searchType));
			}
		}

		/// <summary>
		/// Function to process the criteria to be altered for the grid
		/// </summary>
		/// <returns>list of criteria</returns>
		private SearchCondition[] CreateSearchConditions()
		{
			SearchCondition[] searchConditionArray = null;

			List<SearchCondition> searchConditionList = new List<SearchCondition>();
			if (m_editTransition.ChangedTransition != null)
			{
				RuleSet ruleset = m_editTransition.ChangedTransition.RuleSet;
				// With no rule set, this returns null rather than an empty array; InitCriteria
				// checks for null before adding criteria.
				if (ruleset == null)
					return searchConditionArray;

				foreach (Condition condition in ruleset.Conditions)
				{
					// A condition that cannot be converted comes back null and is dropped. It no
					// longer appears in the builder and is not saved back on OK.
					SearchCondition searchCondition = CategoryUtils.ToSearchCondition(this.m_propertyProvider, condition);

					if (searchCondition != null)
					{
						searchConditionList.Add(searchCondition);
					}
				}
			}

			searchConditionArray = new SearchCondition[searchConditionList.Count];
			searchConditionList.CopyTo(searchConditionArray);

			return searchConditionArray;
		}

		/// <summary>
		/// Funtion to get the criteria that the user has selected in the grid
		/// </summary>
		/// <returns>List of Conditions</returns>
		private List<Condition> GetCriteriaFromCondition()
		{
			List<Condition> conditions = new List<Condition>();
			List<SearchCondition> searchConditionArray = this.m_advancedConditionBuilder.AdvancedSearchCriteria;

			//If user has not selected any citeria
			if (searchConditionArray == null || searchConditionArray.Count == 0)
				return conditions;

            // Returns an empty list, not null, when nothing is entered, so the update always
            // receives a list.
            conditions = CategoryUtils.ConvertToConditonList(m_propertyProvider, searchConditionArray);
            return conditions;
		}

		/// <summary>
		/// Updates the transition with the changes to transition
		/// </summary>
		private void UpdateTransitionFromActions()
		{
			if (m_bIsActionPopulated)
			{
				//get the actions list from the actions grid
				foreach (ActionHelper action in (List<ActionHelper>)m_actionGridControl.DataSource)
				{
					if (action.TypeString == m_bumpRevActionKey)
					{
						// this will initialize all the values
						if (action.IsChecked == true && m_stringToBumpRevisionEnum.ContainsKey(action.ActionString))
							m_editTransition.ChangedTransition.BumpRevision = m_stringToBumpRevisionEnum[action.ActionString];
						else
							m_editTransition.ChangedTransition.BumpRevision = BumpRevisionEnum.NoChange;
					}
					else if (action.TypeString == m_syncPropActionKey)
					{
						// this will initialize all the values
						if (action.IsChecked)
							m_editTransition.ChangedTransition.SyncPropJobOption = action.flags;
						else
							m_editTransition.ChangedTransition.SyncPropJobOption = (int)SyncPropJobEnum.Never;
					}
					else if (action.TypeString == Resource.transitionActionCheckDepChildFilesReleased)
					{
						m_editTransition.ChangedTransition.CheckDepChildFilesReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckDepChildFoldersReleased)
					{
						m_editTransition.ChangedTransition.CheckDepChildFoldersReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckContainedFilesReleased)
					{
						m_editTransition.ChangedTransition.CheckContainedFilesReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckLinkedFilesReleased)
					{
						m_editTransition.ChangedTransition.CheckLinkedFilesReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckLinkedFoldersReleased)
					{
						m_editTransition.ChangedTransition.CheckLinkedFoldersReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckLinkedCustomEntitiesReleased)
					{
						m_editTransition.ChangedTransition.CheckLinkedCustomEntitiesReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckChildrenNotObsolete)
					{
						m_editTransition.ChangedTransition.CheckChildrenNotObsolete = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckLinkedItemsReleased)
					{
						m_editTransition.ChangedTransition.CheckLinkedItemsReleased = action.IsChecked;
					}
					else if (action.TypeString == m_itemFileLinksAreUpToDateActionKey)
					{
						m_editTransition.ChangedTransition.ItemFileLinksAreUpToDate = action.IsChecked ? action.flags : (int)ItemFileLinkStatus.Ignore;
					}
					else if (action.TypeString == Resource.transitionActionCheckChildItemsAreReleased)
					{
						m_editTransition.ChangedTransition.CheckChildItemsAreReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckChildItemsHaveBeenReleased)
					{
						m_editTransition.ChangedTransition.CheckChildItemsHaveBeenReleased = action.IsChecked;
					}
					else if (action.TypeString == m_itemFileLinksAreReleasedActionKey)
					{
						m_editTransition.ChangedTransition.ItemFileLinksAreReleased = action.IsChecked ? action.flags : (int)ItemFileLinkStatus.Ignore;
					}
				}
			}
		}

		/// <summary>
		/// Updates the user selected actions type from screen to transition
		/// </summary>
		/// <param name="bumpRevisionEnum">Revision bump value</param>
		/// <param name="syncPropJobEnum">Sync props job value</param>
		/// <param name="bCheckDepChildFilesReleased">check dependent children</param>
		/// <param name="bCheckDepChildFoldersReleased">check dependent children</param>
		/// <param name="bCheckContainedFilesReleased">check contained children</param>
		/// <param name="bCheckLinkedFilesReleased">check linked children</param>
		/// <param name="bCheckLinkedFoldersReleased">check linked children</param>
		/// <param name="bCheckLinkedCustomEntitiesReleased">Checks linked custom entities release</param>
		/// <param name="bCheckChildrenNotObsolete">Checks to see if children are obsolete</param>
		/// <param name="bCheckLinkedItemsReleased">Checks linked items release</param>
		/// <param name="itemFileLinksAreUpToDate">Checks to see if critera has been met for the item</param>
		/// <param name="bCheckChildItemsAreReleased">Check children items are released</param>
		/// <param name="bCheckChildItemsHaveBeenReleased">Check the history for the item release</param>
		/// <param name="itemFileLinksAreReleased">Check the linked fiels are released</param>
		private void GetTransitionActions(
		#region Ref Params
			ref BumpRevisionEnum bumpRevisionEnum,
			ref int syncPropJobEnum,
			ref bool bCheckDepChildFilesReleased,
			ref bool bCheckDepChildFoldersReleased,
			ref bool bCheckContainedFilesReleased,
			ref bool bCheckLinkedFilesReleased,
			ref bool bCheckLinkedFoldersReleased,
			ref bool bCheckLinkedCustomEntitiesReleased,
			ref bool bCheckChildrenNotObsolete,
			ref bool bCheckLinkedItemsReleased,
			ref int itemFileLinksAreUpToDate,
			ref bool bCheckChildItemsAreReleased,
			ref bool bCheckChildItemsHaveBeenReleased,
			ref int itemFileLinksAreReleased)
		#endregion
		{
			// If the action tab was never opened, the grid holds nothing to read. In that case the
			// stored transition values are passed back unchanged.
			if (m_bIsActionPopulated)
			{
				//Get the actions selected in the grid
				foreach (ActionHelper action in (List<ActionHelper>)m_actionGridControl.DataSource)
				{
					if (action.TypeString == m_bumpRevActionKey)
					{
						//Get the bump revision action
						if (action.IsChecked == true && m_stringToBumpRevisionEnum.ContainsKey(action.ActionString))
							bumpRevisionEnum = m_stringToBumpRevisionEnum[action.ActionString];
						else
							bumpRevisionEnum = BumpRevisionEnum.NoChange;
					}
					else if (action.TypeString == m_syncPropActionKey)
					{
						// this will initialize all the values
						if (action.IsChecked)
							syncPropJobEnum = action.flags;
						else
							syncPropJobEnum = (int)SyncPropJobEnum.Never;
					}
					else if (action.TypeString == Resource.transitionActionCheckDepChildFilesReleased)
					{
						//Get the check dependent files release use setting
						bCheckDepChildFilesReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckDepChildFoldersReleased)
					{
						//Get the check dependent folders release use setting
						bCheckDepChildFoldersReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckContainedFilesReleased)
					{
						//Get the check contained files release use setting
						bCheckContainedFilesReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckLinkedFilesReleased)
					{
						//Get the check linked files release use setting
						bCheckLinkedFilesReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckLinkedFoldersReleased)
					{
						//Get the check linked folders release use setting
						bCheckLinkedFoldersReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckLinkedCustomEntitiesReleased)
					{
						//Get the check linked custom entities release use setting
						bCheckLinkedCustomEntitiesReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckChildrenNotObsolete)
					{
						//Get the check children not obsolete use setting
						bCheckChildrenNotObsolete = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckLinkedItemsReleased)
					{
						//Get the check linked items release use setting
						bCheckLinkedItemsReleased = action.IsChecked;
					}
					else if (action.TypeString == m_itemFileLinksAreUpToDateActionKey)
					{
						//get the ItemFileLinksAreUpToDate
						itemFileLinksAreUpToDate = action.IsChecked ? action.flags : (int)ItemFileLinkStatus.Ignore;
					}
					else if (action.TypeString == Resource.transitionActionCheckChildItemsAreReleased)
					{
						//Get the ChildItemsAreReleased action
						bCheckChildItemsAreReleased = action.IsChecked;
					}
					else if (action.TypeString == Resource.transitionActionCheckChildItemsHaveBeenReleased)
					{
						//Get the ChildItemsHaveBeenReleased action
						bCheckChildItemsHaveBeenReleased = action.IsChecked;
					}
					else if (action.TypeString == m_itemFileLinksAreReleasedActionKey)
					{
						//get the ItemFileLinksAreReleased
						itemFileLinksAreReleased = action.IsChecked ? action.flags : (int)ItemFileLinkStatus.Ignore;
					}
				}
			}
			else // update the in-parms to equal the original transition values
			{
				#region Assign Original Values

				bumpRevisionEnum = m_editTransition.ChangedTransition.BumpRevision;
				syncPropJobEnum = m_editTransition.ChangedTransition.SyncPropJobOption;
				bCheckDepChildFilesReleased = m_editTransition.ChangedTransition.CheckDepChildFilesReleased;
				bCheckDepChildFoldersReleased = m_editTransition.ChangedTransition.CheckDepChildFoldersReleased;
				bCheckContainedFilesReleased = m_editTransition.ChangedTransition.CheckContainedFilesReleased;
				bCheckLinkedFilesReleased = m_editTransition.ChangedTransition.CheckLinkedFilesReleased;
				bCheckLinkedFoldersReleased = m_editTransition.ChangedTransition.CheckLinkedFoldersReleased;
				bCheckLinkedCustomEntitiesReleased = m_editTransition.ChangedTransition.CheckLinkedCustomEntitiesReleased;
				bCheckChildrenNotObsolete = m_editTransition.ChangedTransition.CheckChildrenNotObsolete;
				bCheckLinkedItemsReleased = m_editTransition.ChangedTransition.CheckLinkedItemsReleased;
				itemFileLinksAreUpToDate = m_editTransition.ChangedTransition.ItemFileLinksAreUpToDate;
				bCheckChildItemsAreReleased = m_editTransition.ChangedTransition.CheckChildItemsAreReleased;
				bCheckChildItemsHaveBeenReleased = m_editTransition.ChangedTransition.CheckChildItemsHaveBeenReleased;
				itemFileLinksAreReleased = m_editTransition.ChangedTransition.ItemFileLinksAreReleased;

				#endregion
			}
		}

		/// <summary>
		/// function to validate the ACl for nonemembers in leiftime transition editing
		/// </summary>
		/// <returns>error message </returns>
		private string ValidNoneACL()
		{
			string errorMessage = string.Empty;
			// This warns only when transition-based security is on and the access list has no
			// entries.
			if (m_securityTabControl.UseStateOrTransitionBasedSecurity && m_securityTabControl.EditedStateACE.Count == 0)
			{
				errorMessage = Resource.ValidNoneMembers_Transition;
			}
			return errorMessage;
		}

		/// <summary>
		/// Validates the custom job type list.
		/// </summary>
		private string ValidateCustomJobTypeNames()
		{
			// Rules are checked in order: blank, longer than 255 characters, then duplicate. Only
			// the first failing rule is reported, and for duplicates only the first repeated name.
			// Matching is exact and case-sensitive, so "Job" and "job" are not duplicates.
			const int MAX_LEN = 255;
			string errorMessage = string.Empty;

			// empty name entries?
			if (m_customJobTypesTabControl.CustomJobTypeList.Any(x => string.IsNullOrWhiteSpace(x)))
			{
				errorMessage = Resource.ValidCustomJobType_Blank;
			}

			// has an entry that exceeds the max length?
			else if (m_customJobTypesTabControl.CustomJobTypeList.Any(x => x.Length > MAX_LEN))
			{
				errorMessage = string.Format(Resource.ValidCustomJobType_TooLong, MAX_LEN);
			}

			// has duplicate names?
			else
			{
				var dups = m_customJobTypesTabControl.CustomJobTypeList.GroupBy(x => x)
					.Where(g => g.Count() > 1);
				if (dups.Any())
				{
					errorMessage = string.Format(Resource.ValidCustomJobType_Duplicate, dups.First().Key);
				}
			}
			return errorMessage;
		}

		/// <summary>
		/// Handles the Load event of the TransitionDialog control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data</param>
		private void TransitionDialog_Load(object sender, EventArgs e)
		{
			if (this.DesignMode)
			{
				return;
			}

			// CO entity classes are excluded from the condition builder; see the note below.
			Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass curEntityClass = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetEntityClass("CO");

			// need to exclude the change order file class from the criteria list in the condition builder
			// so that calls to chg_has_assoc_imperfections() or chg_has_assoc_mdl_imperfections results 
			// in a missing function error on the server side.
			if (curEntityClass != null)
				m_advancedConditionBuilder.ExcludeEntityClass(curEntityClass);

			// Initialize must run before PopulateTabs, because it sets the filter and builds the
			// action grid that the tabs rely on.
			this.Initialize();

			this.InitTextBox();

			this.PopulateTabs();

			// The icon is pinned 22 px from the right edge of the security page. Resize repeats
			// this, since the page width follows the form.
			this.m_InfoIcon.Location = new Point(m_securityTabPage.Size.Width - 22, 6);
		}

		/// <summary>
		/// Handles the Click event of the m_btnOK control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data</param>
		private void m_btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				string strError = string.Empty;

				// Peer review errors are checked first. CheckForErrors reports them itself, so
				// this only returns.
				if (this.m_peerReviewControl.CheckForErrors())
				{
					return;
				}

				strError = ValidNoneACL();
				if (!string.IsNullOrEmpty(strError))
				{
					// Only Yes continues with saving. No and Cancel both keep the dialog open.
					DialogResult result = Library.ShowMessage(strError, Resource.promptDialogCaption,
															  Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNoCancel);
					if (result != DialogResult.Yes)
					{
						return;
					}
				}

				strError = this.ValidateCustomJobTypeNames();
				if (!string.IsNullOrEmpty(strError))
				{
					// Custom job types are tab 2; the tab is selected so the user sees the list
					// being reported.
					m_tabControl.SelectedTabPageIndex = 2;
					Library.ShowError(strError, Resource.promptDialogCaption);
					return;
				}

				//Initialize parameters to the current transition values
				//so that actions not shown in the grid keep their values.

				BumpRevisionEnum bumpRevisionEnum = m_editTransition.ChangedTransition.BumpRevision;
				int syncPropJobEnum = m_editTransition.ChangedTransition.SyncPropJobOption;
				bool bCheckDepChildFilesReleased = m_editTransition.ChangedTransition.CheckDepChildFilesReleased;
				bool bCheckDepChildFoldersReleased = m_editTransition.ChangedTransition.CheckDepChildFoldersReleased;
				bool bCheckContainedFilesReleased = m_editTransition.ChangedTransition.CheckContainedFilesReleased;
				bool bCheckLinkedFilesReleased = m_editTransition.ChangedTransition.CheckLinkedFilesReleased;
				bool bCheckLinkedFoldersReleased = m_editTransition.ChangedTransition.CheckLinkedFoldersReleased;
				bool bCheckLinkedCustomEntitiesReleased = m_editTransition.ChangedTransition.CheckLinkedCustomEntitiesReleased;
				bool bCheckChildrenNotObsolete = m_editTransition.ChangedTransition.CheckChildrenNotObsolete;
				bool bCheckLinkedItemsReleased = m_editTransition.ChangedTransition.CheckLinkedItemsReleased;
				int itemFileLinksAreUpToDate = m_editTransition.ChangedTransition.ItemFileLinksAreUpToDate;
				bool bCheckChildItemsAreReleased = m_editTransition.ChangedTransition.CheckChildItemsAreReleased;
				bool bCheckChildItemsHaveBeenReleased = m_editTransition.ChangedTransition.CheckChildItemsHaveBeenReleased;
				int itemFileLinksAreReleased = m_editTransition.ChangedTransition.ItemFileLinksAreReleased;

				//Get the list of actions from the grid
				GetTransitionActions(ref bumpRevisionEnum, ref syncPropJobEnum, ref bCheckDepChildFilesReleased, ref bCheckDepChildFoldersReleased,
										ref bCheckContainedFilesReleased, ref bCheckLinkedFilesReleased, ref bCheckLinkedFoldersReleased,
										ref bCheckLinkedCustomEntitiesReleased, ref bCheckChildrenNotObsolete, ref bCheckLinkedItemsReleased,
										ref itemFileLinksAreUpToDate, ref bCheckChildItemsAreReleased, ref bCheckChildItemsHaveBeenReleased,
										ref itemFileLinksAreReleased);

				// Unopened tabs fall back to the transition's stored security, ACL and job types,
				// because their controls were never populated.
				bool bUseTransitionBasedSecurity = m_bIsSecurityPopulated ? m_securityTabControl.UseStateOrTransitionBasedSecurity : m_editTransition.ChangedTransition.UseTransitionBasedSecurity;
				List<LifecycleACE> lifecycleACE = m_bIsSecurityPopulated ? m_securityTabControl.EditedStateACE : m_editTransition.ChangedTransitionACL;

				//Get the current criteria from users
				List<Condition> criteria = this.GetCriteriaFromCondition();

				List<string> customJobTypes = m_bIsCustomJobTypePopulated ? m_customJobTypesTabControl.CustomJobTypeList : m_editTransition.ChangedCustomJobTypeList;

				//Update the transition with selected actions
				m_editTransition.UpdateWithChangedTransition(bumpRevisionEnum, syncPropJobEnum, bCheckDepChildFilesReleased, bCheckDepChildFoldersReleased,
													bCheckContainedFilesReleased, bCheckLinkedFilesReleased, bCheckLinkedFoldersReleased, bCheckLinkedCustomEntitiesReleased,
													bCheckChildrenNotObsolete, bCheckLinkedItemsReleased, itemFileLinksAreUpToDate, bCheckChildItemsAreReleased,
													bCheckChildItemsHaveBeenReleased, itemFileLinksAreReleased, bUseTransitionBasedSecurity, lifecycleACE, criteria,
													m_bIsPeerReviewPopulated ? this.m_peerReviewControl.GetPeerReviewRuleset() : m_editTransition.ChangedTransition.PeerReviewRules, customJobTypes);

				// Get the waypoint props
				PropertyInfo[] infoAry = m_editTransition.GetType().GetProperties();
				PropertyInfo[] infoAry2 = m_editTransition.ChangedTransition.GetType().GetProperties();

				// Add throws on a repeated key. The public property names of EditTransition and
				// LifecycleTransition, and the customJobTypes.count key, must therefore all be
				// distinct.
				var map = new Dictionary<string, string>();

				if (customJobTypes != null)
				{
					map.Add(CIPService.Dotify("EDM", this.Name, "customJobTypes", "count"), customJobTypes.Count.ToString());
				}

				foreach (PropertyInfo prop in infoAry)
				{
					// A null value is recorded as the text "(null)", so the map never holds a null
					// value.
					object value = prop.GetValue(m_editTransition, null) ?? "(null)";
					map.Add(CIPService.Dotify("EDM", this.Name, prop.Name), value.ToString());
				}

				foreach (PropertyInfo prop in infoAry2)
				{
					object value = prop.GetValue(m_editTransition.ChangedTransition, null) ?? "(null)";
					map.Add(CIPService.Dotify("EDM", this.Name, prop.Name), value.ToString());
				}

				// DialogResult is set before Close so that the caller sees OK. The waypoint is
				// recorded after closing, and an exception there is still caught and shown.
				this.DialogResult = DialogResult.OK;
				this.Close();

				//RECORD---------------------------
				CIPService cipService = CommonApp.Instance.Services.Get<CIPService>();
				cipService.RecordCustomWaypoint(CIPService.Dotify("EDM", this.Name), map, "EDM.CommandState", false);

			}
			catch (Exception ex)
			{
				Library.ShowError(ex.Message);
			}
		}

		/// <summary>
		/// Handles the Click event of the m_btnHelp control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data</param>
		private void m_btnHelp_Click(object sender, EventArgs e)
		{
			this.ShowHelp();
		}

		/// <summary>
		/// Handles the FocusedRowChanged event of the m_actionGridView control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs"/> instance containing the event data</param>
		private void m_actionGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			ActionHelper row = m_actionGridView.GetFocusedRow() as ActionHelper;

			// the row was invalid exit stage left
			if (row == null)
				return;

			// if we are on bump rev the types need to be updated
			if (row.TypeString == m_bumpRevActionKey)
			{
				// clear out the combobox values
				this.m_repositoryItemComboBox.Items.Clear();
				// add the appropriate values
				this.m_repositoryItemComboBox.Items.AddRange(m_stringToBumpRevisionEnum.Keys);
			}
		}

		/// <summary>
		/// Handles the SelectedPageChanged event of the m_tabControl control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="DevExpress.XtraTab.TabPageChangedEventArgs"/> instance containing the event data</param>
		private void m_tabControl_SelectedPageChanged(object sender, EventArgs e)
		{
			this.PopulateTabs();
		}

		/// <summary>
		/// Handles the CustomRowCellEdit event of the m_actionGridView control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs"/> instance containing the event data</param>
		private void m_actionGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			//if we are in the action column set the appropriate repository item to display
			if (e.Column == m_actionColumn)
			{
				//if the value is one of the values that was in the bumprev enum map, set the
				//repository item to our combobox
				if (((string)e.CellValue == Resource.transitionActionBumpRevisionValue_BumpPrimary) ||
					((string)e.CellValue == Resource.transitionActionBumpRevisionValue_BumpSecondary) ||
					((string)e.CellValue == Resource.transitionActionBumpRevisionValue_BumpTertiary))
				{
					e.RepositoryItem = m_repositoryItemComboBox;
				}
				//if the value is one of the values that were custom actions, set the
				//repository item to our button edit
				else if ((string)e.CellValue == Resource.TransitionSyncPropJobText ||
					(string)e.CellValue == Resource.transitionActionItemFileLinksAreUpToDate ||
					(string)e.CellValue == Resource.transitionActionCheckItemFileLinksAreReleased)
				{
					e.RepositoryItem = m_repositoryItemButtonEdit;
				}
			}
		}

		/// <summary>
		/// Handles the ShowingEditor event of the m_actionGridView control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data</param>
		private void m_actionGridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			ActionHelper row = m_actionGridView.GetFocusedRow() as ActionHelper;
			// Only rows whose action text is a choice (bump level or configurable flags) may open
			// an editor in the action column. Any other row's text is read-only.
			if (m_actionGridView.FocusedColumn == m_actionColumn &&
				row.TypeString != m_bumpRevActionKey &&
				row.TypeString != m_syncPropActionKey &&
				row.TypeString != m_itemFileSecurityActionKey &&
				row.TypeString != m_itemFileLinksAreUpToDateActionKey &&
				row.TypeString != m_itemFileLinksAreReleasedActionKey)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Executes the configure file types dialog.
		/// </summary>
		/// <returns>True if dialog is OK.</returns>
		private bool ConfigureSecurityFileTypes()
		{
			ActionHelper row = m_actionGridView.GetFocusedRow() as ActionHelper;
			if (row == null)
				return false;

			RelatedFileTypesControl relatedTypes = null;
			// The two item-file-link rows use the item file-type control; the sync-properties row
			// uses the file control.
			if (row.ActionString == Resource.transitionActionItemFileLinksAreUpToDate ||
				row.ActionString == Resource.transitionActionCheckItemFileLinksAreReleased)
			{
				relatedTypes = new ItemRelatedFileTypesControl();
			}
			else
			{
				relatedTypes = new FileRelatedFileTypesControl();
			}

			using (ConfigureSecurityFiles dlg = new ConfigureSecurityFiles(row, relatedTypes))
			{
				dlg.ShowDialog();

				// The dialog always returns at least 1 here, which is the unset value for these
				// rows. For a checked file row, a result of 1 or less becomes 2, so a checked row
				// never saves the "nothing" value.
				var flags = dlg.Flags; // always contains at least DRO_RELATED_TYPES_NONE (1)

				if (dlg.DialogResult == DialogResult.OK)
				{
					if (relatedTypes is FileRelatedFileTypesControl && flags <= 1 && row.IsChecked)
					{
						flags = 2; // 2 is a write action for the files
					}
					if (flags != row.flags)
					{
						row.flags = flags;
					}

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Handles the ButtonClick event of the m_repositoryItemComboBoxItemFileSecurity control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data</param>
		private void m_repositoryItemComboBoxItemFileSecurity_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
			{
				ConfigureSecurityFileTypes();
			}
		}

		/// <summary>
		/// Handles the ButtonClick event of the m_repositoryItemButtonEdit control
		/// </summary>
		/// <param name="sender">The source of the event</param>
		/// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data</param>
		private void m_repositoryItemButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
			{
				ConfigureSecurityFileTypes();
				ActionHelper row = m_actionGridView.GetFocusedRow() as ActionHelper;

				// row is invalid
				if (row == null)
					return;

				var defaultIfNotChecked = row.ActionString == Resource.transitionActionItemFileLinksAreUpToDate || 
					row.ActionString == Resource.transitionActionCheckItemFileLinksAreReleased ? 1 : 1;

				// update CheckButton's checked value based upon selected settings value
				row.IsChecked = row.flags > defaultIfNotChecked;
				m_actionGridControl.RefreshDataSource();
			}
		}

		/// <summary>
		/// Edge case where the user checks or unchecks the dialog's checkbox
		/// Prompts the user to set the flags if the item was checked
		/// </summary>
		/// <param name="sender">The checkbox editor</param>
		/// <param name="e">Event</param>
		private void repositoryItemCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			ActionHelper row = m_actionGridView.GetFocusedRow() as ActionHelper;
			// row is invalid
			if (row == null)
				return;

			var control = sender as DevExpress.XtraEditors.CheckEdit;

			// Only the sync-properties row and the two item-file-link rows carry flags; every
			// other row returns unchanged.
			var syncProp = row.ActionString == Resource.TransitionSyncPropJobText;
			var itemFiles = row.ActionString == Resource.transitionActionItemFileLinksAreUpToDate || 
				row.ActionString == Resource.transitionActionCheckItemFileLinksAreReleased;

			int defaultIfNotChecked;

			if (itemFiles) defaultIfNotChecked = 1; // ItemFileLinkStatus.Ignore
			else if (syncProp) defaultIfNotChecked = 1; // SyncPropJobEnum.Never
			else return;

			if (itemFiles || syncProp)
			{
				if (control.Checked)
				{
					// Checking a row that still holds the unset value 1 opens the configuration
					// dialog. The sync row is first raised to 2, so it stays checked even if the
					// dialog is cancelled. An item-file row is unchecked again on cancel.
					if (row.flags == defaultIfNotChecked)
					{
						if (syncProp)
						{
							row.flags = 2; // SyncPropJobEnum.Always
						}
						if (!ConfigureSecurityFileTypes() && itemFiles)
						{
							row.IsChecked = false;
							control.Checked = false;
						}
					}
				}
				else
				{
					// Unchecking resets the flags to the unset value, which
					// UpdateTransitionFromActions and GetTransitionActions also write for
					// unchecked rows.
					row.flags = defaultIfNotChecked;
				}
				m_actionGridControl.RefreshDataSource();
			}
		}

		/// <summary>
		/// Function to return the appropriate action tooltip, based on whether EntityType flags
		/// are applicable for the action.
		/// </summary>
		private string ActionToolTip(ActionHelper helper)
		{
			string str = string.Empty;

			bool comma = false;

			foreach (EntityTypes entityTypes in (EntityTypes[])Enum.GetValues(typeof(EntityTypes)))
			{
				string buf;

				// A name is listed only for bits fully set on the row and present in the filter
				// map. All is never on a row, and CustomEntities and Items are named only in
				// Professional mode. Example: a Files|Items row reads "Files, Items" in
				// Professional mode and "Files" otherwise.
				if ((entityTypes & helper.EntityTypes) == entityTypes &&
					m_filterTypesToString.TryGetValue(entityTypes, out buf))
				{
					if (comma) str += ", ";

					str += buf;

					comma = true;
				}
			}

			return Resource.ApplicableToEntityTypes + str;
		}

		/// <summary>
		/// Handles grid tooltip events
		/// </summary>
		/// <param name="sender">Event data</param>
		/// <param name="e">Event arguments</param>
		private void m_toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (e.SelectedControl != m_actionGridControl) return;

			ToolTipControlInfo info = null;

			//Get the view at the current mouse position
			GridHitInfo hi = m_actionGridView.CalcHitInfo(e.ControlMousePosition);
			if (hi.InRowCell)
			{
				//Get the unique object
				string key = hi.Column.ToString() + hi.RowHandle.ToString();

				//Get the tip that should be displayed
				ActionHelper helper = (ActionHelper)m_actionGridView.GetRow(hi.RowHandle);

				info = new ToolTipControlInfo(key, ActionToolTip(helper));
			}

			//Supply tooltip information if applicable
			if (info != null)
			{
				e.Info = info;
			}
		}

		/// <summary>
		/// Triggered when the form is resized, repositions the warning icon for the security tab
		/// </summary>
		/// <param name="sender">Event data</param>
		/// <param name="e">Event arguments</param>
		private void TransitionDialog_Resize(object sender, EventArgs e)
		{
			// This keeps the info icon 22 px from the right edge of the security page as the page
			// resizes.
			this.m_InfoIcon.Location = new Point(m_securityTabPage.Size.Width - 22, 6);
		}
	}
}
