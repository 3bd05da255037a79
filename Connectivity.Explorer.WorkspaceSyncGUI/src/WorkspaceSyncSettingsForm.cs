/*
 * Edits one set of sync settings in a dialog: the target version type and its released-biased
 * flag, auto-delete filters, vaulted and non-vaulted expiration, per-file and per-folder
 * expiration overrides, and a delete-folders flag, with import and export to a file.
 * SettingsWrapper owns a clone of the model and exposes small wrapper objects that the grids and
 * editors bind to. Each user edit goes to a SettingsWrapper method, which changes the clone first
 * and then updates the matching wrapper. The caller sets DataModel and SettingsDataModel before
 * input, and two flags keep editor handlers from writing back while values are being loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.WorkspaceSync;

using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Connectivity.Explorer.WorkspaceSyncGUI
{
	public partial class WorkspaceSyncSettingsForm : XtraExplorerDialog
	{
		/// <summary>
		/// Never appears only in the override grid's unit editor. The main vaulted and non-vaulted
		/// combos offer only Days and Weeks.
		/// </summary>
		public enum TimeUnit
		{
			/// <summary>
			/// The wrappers cast Days and Weeks to and from ViewModel.TimeUnit by numeric value, so
			/// these two must keep the model's order. Never is only used to set the override's
			/// never-expire flag and is not cast into the model in ModifyExpirationOverride.
			/// </summary>
			Days,
			Weeks,
			Never
		}

		public partial class SettingsWrapper
		{
			/// <summary>
			/// The clone owned by this wrapper. Every Modify, Add and Remove method changes it
			/// directly, and OriginalViewModel hands out this same object rather than the one
			/// passed to the constructor.
			/// </summary>
			private ViewModel.Settings m_viewModel;
			private TargetVersionSettingsWrapper m_targetVersionSettings;
			/// <summary>
			/// Becomes the filter grid's DataSource in PopulateFiltersGrid. Adds and removes change
			/// this list in place, so the grid only needs RefreshDataSource afterwards.
			/// </summary>
			private List<AutoDeleteFilterWrapper> m_autoDeleteFilters;
			private ExpirationSettingsWrapper m_vaultedFilesExpiration;
			private ExpirationSettingsWrapper m_nonVaultedFilesExpiration;
			/// <summary>
			/// Built from the values of the model's ExpirationOverrides pairs; the keys are not
			/// kept. It is the override grid's DataSource and is changed in place like the filter
			/// list.
			/// </summary>
			private List<ExpirationOverrideWrapper> m_expirationOverrides;

			/// <summary>
			/// Throws ArgumentNullException for a null model. The target version and the two
			/// expiration wrappers copy values out of the clone here; later model changes reach
			/// them only through the SetValues calls in the Modify methods.
			/// </summary>
			public SettingsWrapper( ViewModel.Settings originalDataModel )
			{
				if( null == originalDataModel )
					throw new ArgumentNullException( "originalDataModel" );

				// The dialog edits a clone. The caller's settings stay unchanged until the caller
				// takes OriginalViewModel, so a cancelled dialog leaves nothing to undo.
				m_viewModel = originalDataModel.Clone() as ViewModel.Settings;

				m_targetVersionSettings = new TargetVersionSettingsWrapper( m_viewModel.TargetFileVersionSettings );
				m_vaultedFilesExpiration = new ExpirationSettingsWrapper( m_viewModel.VaultedFilesExpiration );
				m_nonVaultedFilesExpiration = new ExpirationSettingsWrapper( m_viewModel.NonVaultedFilesExpiration );

				m_autoDeleteFilters = new List<AutoDeleteFilterWrapper>();

				// One wrapper per model filter, in the order the model lists them.
				foreach ( ViewModel.AutoDeleteFilter filter in m_viewModel.AutoDeleteFilters )
					m_autoDeleteFilters.Add( new AutoDeleteFilterWrapper( filter ) );

				m_expirationOverrides = new List<ExpirationOverrideWrapper>();
				// The rows start in the order in which ExpirationOverrides enumerates its pairs.
				foreach (KeyValuePair<string, ViewModel.ExpirationOverride> expiration in m_viewModel.ExpirationOverrides)
				   m_expirationOverrides.Add(new ExpirationOverrideWrapper(expiration.Value));

			}

			public TargetVersionSettingsWrapper TargetFileVersionSettings
			{
				get { return m_targetVersionSettings; }
			}

			public List<AutoDeleteFilterWrapper> AutoDeleteFilters
			{
				get { return m_autoDeleteFilters; }
			}

			public ExpirationSettingsWrapper VaultedFilesExpiration
			{
				get { return m_vaultedFilesExpiration; }
			}

			public ExpirationSettingsWrapper NonVaultedFilesExpiration
			{
				get { return m_nonVaultedFilesExpiration; }
			}

			public List<ExpirationOverrideWrapper> ExpirationOverrides
			{
				get { return m_expirationOverrides; }
			}

			/// <summary>
			/// After the dialog closes, reading this is how the edited settings leave the wrapper.
			/// </summary>
			public ViewModel.Settings OriginalViewModel
			{
				get
				{
					return m_viewModel;
				}
			}

			/// <summary>
			/// A null or empty list returns with no change. Each added override gets a new wrapper
			/// appended to the bound list, so the caller must refresh the grid to show it.
			/// </summary>
			private void AddExpirationOverrideWrappers( List<ViewModel.ExpirationOverride> expirations )
			{
				if(null == expirations || expirations.Count == 0)
					return;

				foreach( ViewModel.ExpirationOverride expiration in expirations )
				{
					ExpirationOverrideWrapper wrapper = new ExpirationOverrideWrapper( expiration );
					if( false == m_expirationOverrides.Contains( wrapper ) )
						m_expirationOverrides.Add( wrapper );
				}
			}

			/// <summary>
			/// This writes straight to the model; no wrapper caches the flag, and SettingsDataModel
			/// reads it back from OriginalViewModel.
			/// </summary>
			public void ModifyDeleteFoldersSetting( bool enabled )
			{
				m_viewModel.DeleteFolders = enabled;
			}

			/// <summary>
			/// The TimeUnit cast is by numeric value. The main combos hold only Days and Weeks, so
			/// Never does not arrive here from the form.
			/// </summary>
			public void ModifyVaultedFilesExpirationSettings( bool enabled, TimeUnit timeUnit, int timeValue  )
			{
				// The wrapper is updated only when the model accepts the change. This keeps the
				// displayed values equal to what the model holds.
				if( m_viewModel.ModifyVaultedFilesExpirationSettings( enabled, (ViewModel.TimeUnit)timeUnit, timeValue ))
						m_vaultedFilesExpiration.SetValues( enabled, timeUnit, timeValue );
		   }

			/// <summary>
			/// The non-vaulted variant of the method above, against the non-vaulted model values
			/// and wrapper.
			/// </summary>
			public void ModifyNonVaultedFilesExpirationSettings( bool enabled, TimeUnit timeUnit, int timeValue )
			{
				if( m_viewModel.ModifyNonVaultedFilesExpirationSettings( enabled, (ViewModel.TimeUnit)timeUnit, timeValue ))
						m_nonVaultedFilesExpiration.SetValues( enabled, timeUnit, timeValue );
			}

			/// <summary>
			/// processedFolders is the copy of the folder list the form builds from DataModel. The
			/// returned list may be empty; the callers show the restrictions dialog only when it
			/// holds at least one path.
			/// </summary>
			public List<string> AddFileExpirationOverrides( List<string> filePaths, List<ViewModel.Folder> processedFolders )
			{
				// The model returns the overrides it added and the paths it refused. Only the
				// added ones get wrappers. The refused paths go back to the caller to be reported.
				ViewModel.AddExpirationOverrideResult result = m_viewModel.AddFileExpirationOverrides( filePaths, processedFolders );
				AddExpirationOverrideWrappers( result.AddedOverrides );
				return result.RemovedPaths;

			}

			/// <summary>
			/// The folder variant of AddFileExpirationOverrides; the form passes a list holding the
			/// one folder picked in the browser.
			/// </summary>
			public List<string> AddFolderExpirationOverrides( List<string> folderPaths, List<ViewModel.Folder> processedFolders )
			{
				ViewModel.AddExpirationOverrideResult result = m_viewModel.AddFolderExpirationOverrides( folderPaths, processedFolders );
				AddExpirationOverrideWrappers( result.AddedOverrides );
				return result.RemovedPaths;
			}

			public void RemoveExpirationOverrides( List<ExpirationOverrideWrapper> expirationWrappers )
			{
				// The underlying overrides are collected without duplicates. They are handed to
				// the model in one call after the wrappers are taken out of the list the grid is
				// bound to.
				List<ViewModel.ExpirationOverride> expirations = new List<ViewModel.ExpirationOverride>( expirationWrappers.Count );

				// Wrappers are removed from m_expirationOverrides, not from expirationWrappers, so
				// the list this loop enumerates does not change while it runs.
				foreach( ExpirationOverrideWrapper wrapper in expirationWrappers )
				{
					if( false == expirations.Contains( wrapper.OriginalExpirationOverride ) )
							expirations.Add( wrapper.OriginalExpirationOverride );

					if( m_expirationOverrides.Contains( wrapper ) )
							m_expirationOverrides.Remove( wrapper );
				}

				m_viewModel.RemoveExpirationOverrides( expirations );
			}

			/// <summary>
			/// For a row switched from Never to Weeks, both time cells still hold the not-available
			/// text. TryParse fails on each, so the values already stored in the model are passed
			/// back unchanged and only the unit and the never-expire flag change.
			/// </summary>
			public void ModifyExpirationOverride( ExpirationOverrideWrapper wrapper )
			{
				// A unit of Never makes the override never expire; it keeps the model's unit. Time
				// cells that hold no number keep the model's values.
				ViewModel.ExpirationOverride expiration = wrapper.OriginalExpirationOverride;
				bool neverExpire = wrapper.TimeUnit == TimeUnit.Never;
				int vaultedTimeValue, nonVaultedTimeValue;
				if( !int.TryParse( wrapper.VaultedTimeValue, out vaultedTimeValue ))
					vaultedTimeValue = expiration.VaultedTimeValue;
				if( !int.TryParse( wrapper.NonVaultedTimeValue, out nonVaultedTimeValue ))
					nonVaultedTimeValue = expiration.NonVaultedTimeValue;
				// The model call takes the non-vaulted value before the vaulted one, the reverse
				// of the order of the two TryParse lines above.
				m_viewModel.ModifyExpirationOverride( expiration, neverExpire, neverExpire ? expiration.TimeUnit : (ViewModel.TimeUnit)wrapper.TimeUnit, nonVaultedTimeValue, vaultedTimeValue );
				// Both strings are re-read from the model after the call. A row just set to Never
				// shows the not-available text in both cells, and a row leaving Never shows the
				// model's numbers again. TimeUnit is not reloaded here.
				wrapper.VaultedTimeValue = expiration.NeverExpire ? Resource.TimeValueNotAvailable : expiration.VaultedTimeValue.ToString();
				wrapper.NonVaultedTimeValue = expiration.NeverExpire ? Resource.TimeValueNotAvailable : expiration.NonVaultedTimeValue.ToString();
			}

			/// <summary>
			/// The model creates the filter and returns it. Its wrapper is appended at the end of
			/// the bound list, so the new filter becomes the last grid row once AddFilter refreshes
			/// the grid.
			/// </summary>
			public void AddAutoDeleteFilter()
			{
				AutoDeleteFilterWrapper filterWrapper = new AutoDeleteFilterWrapper( m_viewModel.AddAutoDeleteFilter() );

				if( !m_autoDeleteFilters.Contains( filterWrapper ) )
					m_autoDeleteFilters.Add( filterWrapper );
			}

			public void RemoveAutoDeleteFilter( List<AutoDeleteFilterWrapper> filterWrappers )
			{
				// A null or empty selection returns early and leaves both the list and the model
				// untouched.
				if(null == filterWrappers || filterWrappers.Count == 0)
					return;

				List<ViewModel.AutoDeleteFilter> filters = new List<ViewModel.AutoDeleteFilter>( filterWrappers.Count );

				foreach( AutoDeleteFilterWrapper wrapper in filterWrappers )
				{
					if( false == filters.Contains( wrapper.OriginalAutoDeleteFilter) )
							filters.Add( wrapper.OriginalAutoDeleteFilter );

					if( m_autoDeleteFilters.Contains( wrapper ) )
						m_autoDeleteFilters.Remove( wrapper );
				}

				// The model gets one call with the distinct filters, after their wrappers are gone
				// from the bound list.
				m_viewModel.RemoveAutoDeleteFilters( filters );
			}

			/// <summary>
			/// Returns whatever the model reports. The export click handler shows its confirmation
			/// only for true and reports thrown exceptions with a separate message.
			/// </summary>
			public bool ExportSettings( string filePath )
			{
				return m_viewModel.ExportSettings( filePath );
			}

			/// <summary>
			/// This reads the file through the current vault connection from ConnectionManager.
			/// </summary>
			public SettingsWrapper ImportSettings( string filePath )
			{
				// The imported settings get a new wrapper. The current wrapper and the model it
				// holds are not changed; the form swaps in the result.
				return new SettingsWrapper( m_viewModel.ImportSettings( ConnectionManager.Instance.Connection, filePath ) );
			}

			public void ModifyAutoDeleteFilter( AutoDeleteFilterWrapper wrapper )
			{
				// The edited wrapper fields are written into the model first. The wrapper is then
				// reloaded from the model filter, so Valid reflects the model's check of the new
				// name and extensions. That value drives the red text and the forced disable in
				// the filter grid.
				m_viewModel.ModifyAutoDeleteFilter( wrapper.OriginalAutoDeleteFilter, wrapper.Enabled, wrapper.Name, wrapper.Extensions );
				wrapper.UpdateFilterWrapper( wrapper.OriginalAutoDeleteFilter );
			}

			public void ModifyTargetVersionSettings( ViewModel.TargetVersionType targetVersionType, bool releasedBiased )
			{
				// The wrapper follows the model only when the model reports a change.
				if( m_viewModel.ModifyTargetVersionSettings( targetVersionType, releasedBiased ) )
						m_targetVersionSettings.SetValues( targetVersionType, releasedBiased );
			}
		}

		/// <summary>
		/// Holds copies of the target version type and the released-biased flag for
		/// PopulateTargetVersionSettings to read. It changes only through SetValues, which the
		/// settings wrapper calls after the model accepts a change.
		/// </summary>
		public class TargetVersionSettingsWrapper
		{
			private bool m_releasedBiased;
			/// <summary>
			/// SpecificRevision is the starting value until SetValues runs in the constructor.
			/// </summary>
			private ViewModel.TargetVersionType m_targetVersionType = ViewModel.TargetVersionType.CurrentRevision;

			/// <summary>
			/// Throws for a null argument. Both values are value types, so later model changes
			/// reach this wrapper only through SetValues.
			/// </summary>
			public TargetVersionSettingsWrapper( ViewModel.TargetVersionSettings originalTarget )
			{
				if( null == originalTarget )
					throw new ArgumentNullException( "originalTarget" );

				SetValues( originalTarget.TargetFileVersionType, originalTarget.ReleasedBiased );
			}

			public ViewModel.TargetVersionType TargetFileVersionType
			{
				get { return m_targetVersionType; }
				set { m_targetVersionType = value; }
			}

			public bool ReleasedBiased
			{
				get { return m_releasedBiased; }
				set { m_releasedBiased = value; }
			}

			public void SetValues (ViewModel.TargetVersionType targetVersionType, bool releasedBiased )
			{
				m_targetVersionType = targetVersionType;
				m_releasedBiased = releasedBiased;
			}
		}

		/// <summary>
		/// One row of the filter grid. Grid edits land in Enabled, Name and Extensions first;
		/// ModifyAutoDeleteFilter then pushes them to the model and reloads every field, including
		/// the read-only Valid, through UpdateFilterWrapper.
		/// </summary>
		public class AutoDeleteFilterWrapper
		{
			private ViewModel.AutoDeleteFilter m_originalFilter;
			private bool m_enabled;
			private string m_name = string.Empty;
			private string m_extensions = string.Empty;
			/// <summary>
			/// Set only from the model filter in UpdateFilterWrapper. IsInvalidFilter reads it to
			/// paint the text red, force the row disabled and cancel ticking its box.
			/// </summary>
			private bool m_valid;

			public AutoDeleteFilterWrapper( ViewModel.AutoDeleteFilter originalFilter )
			{
				if( null == originalFilter )
					throw new ArgumentNullException( "originalFilter" );

				UpdateFilterWrapper( originalFilter );
			}

			public bool Enabled
			{
				get
				{
					return m_enabled;
				}

				set
				{
					m_enabled = value;
				}
			}

		 public bool Valid
		 {
				get
				{
					return m_valid;
				}
			}

			public string Name
			{
				get
				{
					return m_name;
				}

				set
				{
					m_name = value;
				}
			}

			public string Extensions
			{
				get
				{
					return m_extensions;
				}

				set
				{
					m_extensions = value;
				}
			}

			public ViewModel.AutoDeleteFilter OriginalAutoDeleteFilter
			{
				get
				{
					return m_originalFilter;
				}
			}

			/// <summary>
			/// Every field, including the reference to the model filter, is overwritten, so wrapper
			/// edits not yet pushed to the model are lost if this runs first. Only the constructor
			/// checks the argument for null.
			/// </summary>
			public void UpdateFilterWrapper( ViewModel.AutoDeleteFilter filter )
			{
				m_originalFilter = filter;
				m_name = filter.Name;
				m_extensions = filter.Extensions;
				m_enabled = filter.Enabled;
				m_valid = filter.Valid;
			}
		}

		/// <summary>
		/// One row of the override grid. The time values are kept as strings so a never-expiring
		/// row can show the not-available text in the same column as numbers;
		/// ModifyExpirationOverride parses them back.
		/// </summary>
		public class ExpirationOverrideWrapper
		{
			private ViewModel.ExpirationOverride m_originalExpirationOverride;
			private string m_path;
			private bool m_isDirectory;
			private TimeUnit m_timeUnit;
			private  string m_vaultedTimeVal;
			private  string m_nonVaultedTimeVal;

			/// <summary>
			/// Type returns this for directories, and PopulateTypeImageList uses it as the image
			/// tag for the folder icon.
			/// </summary>
			public  const string FOLDER_TYPE = "folder";

			/// <summary>
			/// The defaults are set before the null check and are all overwritten from the model
			/// override once the check passes.
			/// </summary>
			public ExpirationOverrideWrapper( ViewModel.ExpirationOverride originalSettings)
			{
				m_path = string.Empty;
				m_timeUnit = TimeUnit.Never;   
				m_vaultedTimeVal = string.Empty;
				m_nonVaultedTimeVal = string.Empty;

			 if( null == originalSettings )
				   throw new ArgumentNullException( "originalSettings" );

			 m_originalExpirationOverride = originalSettings;

				// IsDirectory is read once here. Name later reads DirectoryInfo from the model
				// override each time the grid asks.
				m_isDirectory = originalSettings.IsDirectory();
				m_path = originalSettings.Path;
				// The model's unit is cast to TimeUnit by underlying value. Days and Weeks must
				// keep the same numeric order as the model's unit. A never-expiring override
				// always shows Never whatever unit it stores.
				m_timeUnit = originalSettings.NeverExpire ? TimeUnit.Never : (TimeUnit)originalSettings.TimeUnit;  
				// Never-expiring overrides display the not-available text, not a number.
				m_vaultedTimeVal = originalSettings.NeverExpire ? Resource.TimeValueNotAvailable : originalSettings.VaultedTimeValue.ToString();
				m_nonVaultedTimeVal = originalSettings.NeverExpire? Resource.TimeValueNotAvailable : originalSettings.NonVaultedTimeValue.ToString();
			}

			/// <summary>
			/// Bound through the grid column whose FieldName is "VaultedTimeValue";
			/// CellValueChanged then calls ModifyExpirationOverride with this row.
			/// </summary>
			public string VaultedTimeValue
			{
				get
				{
					return m_vaultedTimeVal;
				}

				set
				{
					// Null or empty input is ignored, so clearing the cell keeps the previous
					// value.
					if(!StringUtils.IsNullOrEmpty(value))
					  m_vaultedTimeVal = value;

				}
			}

			public string NonVaultedTimeValue
			{
				get
				{
					return m_nonVaultedTimeVal;
				}

				set
				{
					 // Null or empty input is ignored here too, as with the vaulted value.
					 if(!StringUtils.IsNullOrEmpty(value))
					  m_nonVaultedTimeVal = value;
				}
			}

			/// <summary>
			/// Bound to the unit column through the image combo. Setting it does not touch the
			/// model until CellValueChanged calls ModifyExpirationOverride.
			/// </summary>
			public TimeUnit TimeUnit
			{
				get
				{
					return m_timeUnit;
				}

				set
				{
					m_timeUnit = value;
				}
			}

			public bool IsDirectory
			{
				get
				{
					return m_isDirectory;
				}
			}

			public string Path
			{
				get
				{
					return m_path;
				}
			}

			public string Type
			{
				get
				{
						// Folders report the "folder" tag. Files report their extension, such as
						// ".txt" for "a.txt". This value selects the icon in
						// PopulateTypeImageList.
						return m_isDirectory ? FOLDER_TYPE: System.IO.Path.GetExtension( m_path );
				}
			}

			/// <summary>
			/// Bound to the read-only Name column. For a file, "C:\a\b.txt" gives "b.txt"; for a
			/// folder, DirectoryInfo.Name gives the last folder name, and a drive root gets the
			/// root label below.
			/// </summary>
			public string Name
			{
				get
				{
					string name = string.Empty;

					if( m_isDirectory)
					{
						string rootDirectory = m_originalExpirationOverride.DirectoryInfo.Root.Name;

						name = m_originalExpirationOverride.DirectoryInfo.Name;

						// For a drive root such as "C:\", the directory name equals the root name.
						// The part before the volume separator, "C", is formatted into the root
						// label.
						if(string.Compare(name, rootDirectory,true) == 0)
						{
							string[] directoryNameParts = name.Split( System.IO.Path.VolumeSeparatorChar );
							name = string.Format(Resource.RootDirectory, directoryNameParts[0] );
						}
					}
					else
					name = System.IO.Path.GetFileName( Path );

				  return name;
				}
			}

			public ViewModel.ExpirationOverride OriginalExpirationOverride
			{
				get { return m_originalExpirationOverride;  }
			}
		}

	 /// <summary>
	 /// Holds one of the main expiration settings, vaulted or non-vaulted, for
	 /// PopulateExpirationSettings to load into a checkbox, a spin edit and a combo. Only SetValues
	 /// changes it after construction.
	 /// </summary>
	 public class ExpirationSettingsWrapper
		{
			private bool m_enabled;
			private TimeUnit m_timeUnit;
			/// <summary>
			/// Starting at -1 means the first SetValues almost always finds a difference and stores
			/// the incoming values.
			/// </summary>
			private int m_timeValue = -1;

			public  ExpirationSettingsWrapper ( ViewModel.ExpirationSettings originalSettings)
			{
			 // Weeks is the unit held until the null check passes and SetValues runs.
			 m_timeUnit = TimeUnit.Weeks;

			 if( null == originalSettings )
								throw new ArgumentNullException( "originalSettings" );

				// The model unit is cast into TimeUnit by numeric value.
				SetValues( originalSettings.Enabled, (TimeUnit)originalSettings.TimeUnit, originalSettings.TimeValue );
			}

			public bool Enabled
			{
				get
				{
					return m_enabled;
				}
			}

			public TimeUnit TimeUnit
			{
				get
				{
					return m_timeUnit;
				}
		   }

			public int TimeValue
			{
				get
				{
					return m_timeValue;
				}
			}

			/// <summary>
			/// With stored (true, Weeks, 2) and incoming (true, Weeks, 3), the time value differs,
			/// so all three fields are written; identical input leaves them as they are, which ends
			/// in the same state.
			/// </summary>
			public void SetValues( bool enabled, TimeUnit unit, int timeValue )
			{
				// The fields are overwritten only when one of the three values differs.
				if( m_enabled != enabled || m_timeUnit != unit || m_timeValue != timeValue )
			   {
			   m_enabled = enabled;
				m_timeUnit = unit;
				m_timeValue = timeValue;
				}
			}
		}

		#region Private members

		/// <summary>
		/// Null until SettingsDataModel is set. Each Populate method checks for null, but the edit
		/// handlers and the Update methods use it directly, so it must be assigned before the
		/// dialog takes input.
		/// </summary>
		private SettingsWrapper m_dataModelWrapper;
		/// <summary>
		/// Used here only to get the folder list when file or folder overrides are added; set
		/// through DataModel.
		/// </summary>
		private ViewModel m_dataModel;
		/// <summary>
		/// While true, UpdateVaultedExpiration and UpdateNonvaultedExpiration return at once. It is
		/// set around Init and PopulateExpirationSettings; the pairs do not nest, because End
		/// clears the flag outright.
		/// </summary>
		private bool m_initExpirationSettings = false;
		/// <summary>
		/// While true, both target version handlers return early. Only
		/// PopulateTargetVersionSettings sets it.
		/// </summary>
		private bool m_initializingTargetVersionSettings = false;
		#endregion

		#region Constructor

		/// <summary>
		/// The design-time check returns before Init, so in the designer the combos stay empty, no
		/// glyphs load and BarManager is not assigned here.
		/// </summary>
		public WorkspaceSyncSettingsForm()
		{
			InitializeComponent();

			//  Do not perform design mode initialization
			if( DesignMode ||
				 LicenseManager.UsageMode == LicenseUsageMode.Designtime )
			{
				return;
			}

			Init();
		  // The bar manager is assigned after Init, which sets the glyphs on its bar items.
		  BarManager = m_barManager;
		}

		private void Init()
		{
			// The flag stays set while the combos are filled. UpdateVaultedExpiration and
			// UpdateNonvaultedExpiration use m_dataModelWrapper without a null check, and no
			// wrapper exists yet.
			BeginInitExpirationSettings();


			// Each item's value is a TimeUnit. UpdateVaultedExpiration and
			// UpdateNonvaultedExpiration cast EditValue straight back to TimeUnit, so an item
			// holding another type would make that cast throw.
			m_nonVaultedTimeUnitImageComboBoxEdit.Properties.Items.Add( new DevExpress.XtraEditors.Controls.ImageComboBoxItem( global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TimeUnitDays, TimeUnit.Days ) );
			m_nonVaultedTimeUnitImageComboBoxEdit.Properties.Items.Add( new DevExpress.XtraEditors.Controls.ImageComboBoxItem( global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TimeUnitWeeks, TimeUnit.Weeks ) );

			m_vaultedTimeUnitImageComboBoxEdit.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TimeUnitDays, TimeUnit.Days ) );
			m_vaultedTimeUnitImageComboBoxEdit.Properties.Items.Add( new DevExpress.XtraEditors.Controls.ImageComboBoxItem(global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TimeUnitWeeks, TimeUnit.Weeks ) );

			// The grid unit editor lists Never first, then Weeks, then Days.
			m_expirationUnitRepositoryItemImageComboBox.Items.Add( new DevExpress.XtraEditors.Controls.ImageComboBoxItem(global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TimeUnitNever, TimeUnit.Never));
			m_expirationUnitRepositoryItemImageComboBox.Items.Add( new DevExpress.XtraEditors.Controls.ImageComboBoxItem( global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TimeUnitWeeks, TimeUnit.Weeks ) );
			m_expirationUnitRepositoryItemImageComboBox.Items.Add( new DevExpress.XtraEditors.Controls.ImageComboBoxItem(global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TimeUnitDays, TimeUnit.Days ) );

			// The popup menus link these same bar items, so the glyphs set here show in the
			// right-click menus.
			m_expirationOverrideAddFilesBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.FileAdd);
			m_expirationOverrideAddFolderBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Folder);
			m_expirationOverrideRemoveBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Remove);
			m_filterAddBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.FileAdd);
			m_filterRemoveBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Remove);
			m_exportSettingsButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.RoundArrowUp);
			m_importSettingsButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.RoundArrowDown);

			EndInitExpirationSettings();
		}
		#endregion

		#region Private methods


		/// <summary>
		/// BeginDataUpdate and EndDataUpdate bracket the change so the view handles it as one
		/// update.
		/// </summary>
		private void PopulateFiltersGrid( bool resetDataSource )
		{
			if(null == m_dataModelWrapper)
				return;

			m_filterGridView.BeginDataUpdate();

			// The data source is reassigned only when a new wrapper brings a new list. Otherwise
			// the same list was changed in place and a refresh is enough.
			if( resetDataSource )
				m_filterGridControl.DataSource = m_dataModelWrapper.AutoDeleteFilters;

			// A plain List raises no change notifications, so the grid learns of added or removed
			// filters only through this refresh, whether or not the source was reassigned.
			m_filterGridControl.RefreshDataSource();

			m_filterGridView.EndDataUpdate();
		}

		private void PopulateExpirationSettings()
		{
			if( null == m_dataModelWrapper)
				return;

			// The flag keeps the editor handlers from writing these loaded values straight back to
			// the model.
			BeginInitExpirationSettings();

			// Setting Checked raises CheckedChanged only when the value changes; the flag makes
			// its model write a no-op, and the explicit enabling call below covers the case where
			// no event fires.
			m_vaultedExpirationCheckBox.Checked = m_dataModelWrapper.VaultedFilesExpiration.Enabled;
			// Enabling follows each checkbox before its values are loaded, so the editors match
			// the loaded state.
			SetVaultedExpirationEnabled();
		 m_vaultedTimeFrameSpinEdit.Value = m_dataModelWrapper.VaultedFilesExpiration.TimeValue;
			m_vaultedTimeUnitImageComboBoxEdit.EditValue = m_dataModelWrapper.VaultedFilesExpiration.TimeUnit;
			m_nonVaultedExpirationCheckBox.Checked = m_dataModelWrapper.NonVaultedFilesExpiration.Enabled;
			SetNonvaultedExpirationEnabled();
			m_nonVaultedTimeFrameSpinEdit.Value = m_dataModelWrapper.NonVaultedFilesExpiration.TimeValue;
			m_nonVaultedTimeUnitImageComboBoxEdit.EditValue = m_dataModelWrapper.NonVaultedFilesExpiration.TimeUnit;

			EndInitExpirationSettings();
		}

		/// <summary>
		/// The same pattern as PopulateFiltersGrid, for the overrides list.
		/// </summary>
		private void PopulateExpirationOverridesGrid( bool resetDataSource)
		{
			if(null == m_dataModelWrapper)
				return;

			m_expirationOverrideGridView.BeginDataUpdate();

			if( resetDataSource )
				m_expirationOverrideGridControl.DataSource = m_dataModelWrapper.ExpirationOverrides;

			m_expirationOverrideGridControl.RefreshDataSource();

			m_expirationOverrideGridView.EndDataUpdate();
		}

		private void PopulateTargetVersionSettings()
		{
			if( null == m_dataModelWrapper )
				return;

			// The flag stops m_targetVersionChange and the released-biased handler from firing on
			// these assignments.
			BeginInitTargetVersionSettings();

			// Only LatestVersion and CurrentRevision set the radios; any other type leaves both
			// radios as they were.
			switch( m_dataModelWrapper.TargetFileVersionSettings.TargetFileVersionType )
			{
				case ViewModel.TargetVersionType.LatestVersion:
					m_latestVersionTypeRadioButton.Checked = true;
					m_currentRevisionTypeRadioButton.Checked = false;
					break;
				case ViewModel.TargetVersionType.CurrentRevision:
					m_latestVersionTypeRadioButton.Checked = false;
					m_currentRevisionTypeRadioButton.Checked = true;
					break;
			}

			SetReleasedBiasedCheckBoxEnabledStatus();
			// The released-biased value is loaded only for a specific revision. For Latest the box
			// has just been disabled and cleared.
			if(m_releasedBiasedCheckbox.Enabled == true)
			 m_releasedBiasedCheckbox.Checked = m_dataModelWrapper.TargetFileVersionSettings.ReleasedBiased;

			EndInitTargetVersionSettings();
		}

		/// <summary>
		/// Decides whether the type icon column needs a new editor and builds one when it does. The
		/// column's current editor is kept when nothing was flagged.
		/// </summary>
		private void PopulateTypeImageList()
		{
			if( null == m_dataModelWrapper )
				return;

		  // This is set when the grid needs a new icon editor: either the folder icon was added,
		  // or a file type has no image or the column has no editor yet.
		  bool addedNewImages = false;

			// A fresh list is made on each call, so the folder image is added at most once per
			// call, for the first folder row met.
			FileTypeImageList typeImageList = new FileTypeImageList();
			foreach( ExpirationOverrideWrapper expiration in m_dataModelWrapper.ExpirationOverrides )
			{
				if( expiration.Type == ExpirationOverrideWrapper.FOLDER_TYPE )
				{
						if( typeImageList.GetIndex( ExpirationOverrideWrapper.FOLDER_TYPE ) == -1 )
						{
										typeImageList.AddImage( delegate { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Folder);}, expiration.Type );
						 addedNewImages = true;
						}
					 continue;
				}

				// If image doesn't exists in the list we have to add it.
				if( !typeImageList.CheckTag( expiration.Type )  || null == m_expirationTypeIconGridColumn.ColumnEdit)
						addedNewImages = true;
			}

			// Unfortunately we have to reset repository data source each time we add new item.
			// DevExpress doesn't look at image combo changes dynamically.
			if( true == addedNewImages )
			{
				// The old editor is taken out of RepositoryItems before its replacement is added,
				// so replaced editors do not build up.
				if( null != m_expirationTypeIconGridColumn.ColumnEdit )
				{
					if( m_expirationOverrideGridControl.RepositoryItems.Contains( m_expirationTypeIconGridColumn.ColumnEdit ) )
							m_expirationOverrideGridControl.RepositoryItems.Remove( m_expirationTypeIconGridColumn.ColumnEdit );
				}

				// The new editor takes its images from the list built above and replaces the
				// column editor entirely.
				RepositoryItemImageComboBox expirationTypeRepositoryItemImageComboBox = typeImageList.CreateRepositoryItem();
				m_expirationOverrideGridControl.RepositoryItems.Add( expirationTypeRepositoryItemImageComboBox );
				m_expirationTypeIconGridColumn.ColumnEdit = expirationTypeRepositoryItemImageComboBox;
				m_expirationTypeIconGridColumn.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
			}
		}

		/// <summary>
		/// With the box checked, the spin at 3 and the combo on Weeks, this passes (true, Weeks,
		/// 3); the expiration wrapper changes only when the model accepts those values.
		/// </summary>
		private void UpdateVaultedExpiration()
		{
			if( true == m_initExpirationSettings )
				return;

			// The spin edit value is converted to an int. The combo value is expected to hold a
			// TimeUnit, as filled in Init.
			m_dataModelWrapper.ModifyVaultedFilesExpirationSettings( m_vaultedExpirationCheckBox.Checked, (TimeUnit)m_vaultedTimeUnitImageComboBoxEdit.EditValue, Convert.ToInt32( m_vaultedTimeFrameSpinEdit.EditValue ));
		}

		/// <summary>
		/// The non-vaulted counterpart of UpdateVaultedExpiration, reading the non-vaulted editors.
		/// </summary>
		private void UpdateNonvaultedExpiration()
		{
			if( true == m_initExpirationSettings )
				return;

		m_dataModelWrapper.ModifyNonVaultedFilesExpirationSettings( m_nonVaultedExpirationCheckBox.Checked, (TimeUnit)m_nonVaultedTimeUnitImageComboBoxEdit.EditValue, Convert.ToInt32( m_nonVaultedTimeFrameSpinEdit.EditValue ));
		}

		/// <summary>
		/// The values come only from the two radios and the released-biased box, not from the
		/// wrapper; the wrapper follows only when the model reports a change.
		/// </summary>
		private void UpdateTargetVersionSettings()
		{
			// If neither radio is checked, SpecificRevision is used.
			ViewModel.TargetVersionType targetVersionType = ViewModel.TargetVersionType.CurrentRevision;

			// Latest is tested first, so it wins if both radios read as checked at the moment a
			// handler runs.
			if( m_latestVersionTypeRadioButton.Checked )
				targetVersionType = ViewModel.TargetVersionType.LatestVersion;
			else if( m_currentRevisionTypeRadioButton.Checked )
				targetVersionType = ViewModel.TargetVersionType.CurrentRevision;

			m_dataModelWrapper.ModifyTargetVersionSettings( targetVersionType, m_releasedBiasedCheckbox.Checked );
		}

		private void BeginInitExpirationSettings()
		{
			m_initExpirationSettings = true;
		}

		private void EndInitExpirationSettings()
		{
			m_initExpirationSettings = false;
		}

		private void BeginInitTargetVersionSettings()
		{
			m_initializingTargetVersionSettings =  true;
		}

		private void EndInitTargetVersionSettings()
		{
			m_initializingTargetVersionSettings = false;
		}

		private bool InitializatingTargetVersionSettings()
		{
			return m_initializingTargetVersionSettings;
		}

		/// <summary>
		/// Both editors follow the checkbox. PopulateExpirationSettings and the CheckedChanged
		/// handler call this.
		/// </summary>
		private void SetVaultedExpirationEnabled()
		{
			m_vaultedTimeUnitImageComboBoxEdit.Enabled = m_vaultedExpirationCheckBox.Checked;
			m_vaultedTimeFrameSpinEdit.Enabled = m_vaultedExpirationCheckBox.Checked;
		}

		private void SetNonvaultedExpirationEnabled()
		{
			m_nonVaultedTimeUnitImageComboBoxEdit.Enabled = m_nonVaultedExpirationCheckBox.Checked;
			m_nonVaultedTimeFrameSpinEdit.Enabled = m_nonVaultedExpirationCheckBox.Checked;
		}

		private void SetReleasedBiasedCheckBoxEnabledStatus()
		{
			// If neither radio is checked, the checkbox keeps its current state.
			if( this.m_currentRevisionTypeRadioButton.Checked )
				this.m_releasedBiasedCheckbox.Enabled = true;
			else if(this.m_latestVersionTypeRadioButton.Checked)
			{
				// Clearing Checked raises the released-biased CheckedChanged. Outside population
				// that handler sends its own model update with the box cleared.
				this.m_releasedBiasedCheckbox.Enabled = false;
				this.m_releasedBiasedCheckbox.Checked = false;
			}
		}

		/// <summary>
		/// Multiselect lets one dialog add several files; CheckFileExists rejects typed names of
		/// files that do not exist.
		/// </summary>
		private void AddFilesForExpirationOverride()
		{
			using( OpenFileDialog openFileDialog = new OpenFileDialog() )
			{
				openFileDialog.Filter = Resource.AddFilesFilterForExpirationOverrides;
				openFileDialog.Multiselect = true;
				openFileDialog.CheckFileExists = true;

				// Cancelling the file dialog leaves the settings and the grid unchanged.
				if( DialogResult.OK == openFileDialog.ShowDialog() )
				{
					try
					{
				  // This copies the folders from DataModel, so DataModel must be set before
				  // overrides are added.
				  List<ViewModel.Folder> processedFolders = new List<ViewModel.Folder>(m_dataModel.GetFolders());
					List<string>  removedPaths = m_dataModelWrapper.AddFileExpirationOverrides(new List<string>(openFileDialog.FileNames ), processedFolders);

						// Refused paths are listed in a restrictions dialog. The accepted ones are
						// already in the wrapper list.
						if(removedPaths.Count > 0)
							OverridesOutOfScopeErrorDisplay(removedPaths);

						// The icon list is rebuilt before the grid refresh, so new file types have
						// an image when their rows are drawn.
						PopulateTypeImageList();
						PopulateExpirationOverridesGrid(false);
					}
				  catch( Exception ex )
				  {
						// An exception from any step in the try block is shown in an error dialog,
						// and the steps after it are skipped.
						Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
				  }
			  }
			}
		}

		/// <summary>
		/// The same flow as AddFilesForExpirationOverride, with the single folder picked in the
		/// browser; ShowDialog is given no owner.
		/// </summary>
		private void AddFolderForExpirationOverride()
		{
			using( Autodesk.DataManagement.Client.Framework.Forms.Dialogs.FolderBrowserDialogEx dlgBrowseFolder = new Autodesk.DataManagement.Client.Framework.Forms.Dialogs.FolderBrowserDialogEx() )
			{
					if( DialogResult.OK == dlgBrowseFolder.ShowDialog( null   ) )
					{
						try
						{
							List<string> folders = new List<string>(1);
							folders.Add(dlgBrowseFolder.SelectedPath );
							List<ViewModel.Folder> processedFolders = new List<ViewModel.Folder>(m_dataModel.GetFolders());

							List<string>  removedPaths = m_dataModelWrapper.AddFolderExpirationOverrides( folders, processedFolders);
							if(removedPaths.Count > 0)
								OverridesOutOfScopeErrorDisplay(removedPaths);

							PopulateTypeImageList();
							PopulateExpirationOverridesGrid(false);
						}
				   catch( Exception ex )
				   {
							Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
				   }
			}
			}
		}

		/// <summary>
		/// Each refused path is listed with the same reason text, in a dialog that only offers OK.
		/// </summary>
		private void OverridesOutOfScopeErrorDisplay(List<string> removedPaths)
		{
			// This repeats the callers' test, so a call with an empty list shows nothing.
			if (removedPaths.Count > 0)
			{
				// Each entry pairs one refused path with the shared reason text from the
				// resources.
				ArrayList restrictedPaths = new ArrayList();
				foreach (string path in removedPaths)
					restrictedPaths.Add(new RestrictionsDialog.RestrictionReasonPair(path, Resource.WorkspaceSyncExpirationOverridesRestrictionsMsg));

				using (RestrictionsDialog restrictionsDialog = new RestrictionsDialog(restrictedPaths))
				{
					restrictionsDialog.SetMessagesExplicit(Resource.WorkspaceSyncRestrictionsTitle, Resource.WorkspaceSyncExpirationOverridesRestrictionsInfo, string.Empty, Resource.WorkspaceSyncRestrictedItems);
					restrictionsDialog.Type = RestrictionsDialog.DialogType.Okay;
					restrictionsDialog.ShowDialog();
				}
			}
		}

		private void RemoveExpirationOverride()
		{
			// The list is sized by the selection count. Rows that are not override wrappers fail
			// the as-cast and are skipped.
			List<ExpirationOverrideWrapper> toRemove = new List<ExpirationOverrideWrapper>(m_expirationOverrideGridView.SelectedRowsCount );
			int focusedRowHandle = m_expirationOverrideGridView.FocusedRowHandle;

			foreach(int selectedRowHandle in m_expirationOverrideGridView.GetSelectedRows() )
			{
				// Every selected row above the focused row shifts focus up by one. With focus on
				// row 5 and rows 1 and 3 removed, focus becomes 3, which is where old row 5 now
				// sits. The value is then clamped to the last remaining row.
				if(selectedRowHandle < m_expirationOverrideGridView.FocusedRowHandle)
					focusedRowHandle--;

				ExpirationOverrideWrapper wrapper = m_expirationOverrideGridView.GetRow( selectedRowHandle ) as ExpirationOverrideWrapper;

				if(null != wrapper && !toRemove.Contains(wrapper ))
					toRemove.Add( wrapper );
			}

			if( toRemove.Count > 0)
			{
				m_dataModelWrapper.RemoveExpirationOverrides( toRemove );
				PopulateExpirationOverridesGrid( false);

				// BeginSelection and EndSelection group the focus and selection changes below so
				// the view handles them as one batch.
				m_expirationOverrideGridView.BeginSelection();

				// When everything is removed, RowCount is 0 and focus becomes -1. The SelectRow
				// below is skipped in that case.
				if((m_expirationOverrideGridView.RowCount - 1) < focusedRowHandle )
					focusedRowHandle = m_expirationOverrideGridView.RowCount - 1;

				// Focus moves before ClearSelection; the focused row then becomes the only
				// selected row.
				m_expirationOverrideGridView.FocusedRowHandle = focusedRowHandle ;
				m_expirationOverrideGridView.ClearSelection();

				if(m_expirationOverrideGridView.RowCount > 0 )
				  m_expirationOverrideGridView.SelectRow( m_expirationOverrideGridView.FocusedRowHandle );

				m_expirationOverrideGridView.EndSelection();
			}
		}

		/// <summary>
		/// The new filter appears as the last row after the refresh; focus and selection do not
		/// move to it.
		/// </summary>
		private void AddFilter()
		{
			m_dataModelWrapper.AddAutoDeleteFilter();
			PopulateFiltersGrid( false );
		}

		private void RemoveFilter()
		{
			List<AutoDeleteFilterWrapper> toRemove = new List<AutoDeleteFilterWrapper>(m_filterGridView.SelectedRowsCount );
			int focusedRowHandle = m_filterGridView.FocusedRowHandle;

			foreach(int selectedRowHandle in m_filterGridView.GetSelectedRows() )
			{
				// This uses the same focus adjustment as RemoveExpirationOverride. Each removed
				// row above the focused one moves focus up by one.
				if(selectedRowHandle < m_filterGridView.FocusedRowHandle)
					focusedRowHandle--;

				AutoDeleteFilterWrapper wrapper = m_filterGridView.GetRow( selectedRowHandle ) as AutoDeleteFilterWrapper;

				if(null != wrapper && !toRemove.Contains(wrapper ))
					toRemove.Add( wrapper );
			}

			// When no selected row holds a filter wrapper, nothing is removed and focus is left as
			// it was.
			if( toRemove.Count > 0)
			{
				m_dataModelWrapper.RemoveAutoDeleteFilter(toRemove);
				PopulateFiltersGrid( false );

				m_filterGridView.BeginSelection();

				// With 4 rows, focus on row 3 and rows 2 and 3 removed, the loop lowers focus to
				// 2; 2 rows remain, so focus is clamped to 1, the last row.
				if((m_filterGridView.RowCount - 1) < focusedRowHandle )
					focusedRowHandle = m_filterGridView.RowCount - 1;

				m_filterGridView.FocusedRowHandle = focusedRowHandle ;
				m_filterGridView.ClearSelection();

				if(m_filterGridView.RowCount > 0 )
					m_filterGridView.SelectRow( m_filterGridView.FocusedRowHandle );

				m_filterGridView.EndSelection();
			}
		}

		private AutoDeleteFilterWrapper GetFocusedFilter()
		{
			// A null return means no data row is focused.
			return m_filterGridView.GetRow( m_filterGridView.FocusedRowHandle ) as AutoDeleteFilterWrapper;
		}

		/// <summary>
		/// Returns null when the focused handle is not a data row, as GetFocusedFilter does.
		/// </summary>
		private ExpirationOverrideWrapper GetFocusedExpirationOverride()
		{
			return m_expirationOverrideGridView.GetRow( m_expirationOverrideGridView.FocusedRowHandle  ) as ExpirationOverrideWrapper;
		}

		private bool IsInvalidFilter( int rowHandle )
		{
			AutoDeleteFilterWrapper filter = m_filterGridView.GetRow( rowHandle ) as AutoDeleteFilterWrapper;
			// A row handle without a filter wrapper, such as a non-data row, counts as invalid.
			return filter == null || !filter.Valid ;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets or sets the <see cref="ViewModel"/> object, which allows the dialog
		/// to interact with the model.
		/// </summary>
		public ViewModel DataModel
		{
			get
			{
				return m_dataModel;
			}
			set
			{
				m_dataModel = value;
			}
		}

		/// <summary>
		/// Setting this property rebinds the whole dialog to new settings. Import uses it to show
		/// the loaded file.
		/// </summary>
		public SettingsWrapper SettingsDataModel
		{
			set
			{
				if( null == value )
					throw new ArgumentNullException( "value" );

				// The wrapper is assigned before anything else. Every Populate method returns
				// early while it is null, and the delete-folders CheckedChanged below writes into
				// it.
				m_dataModelWrapper = value;

				// Setting this box raises CheckedChanged, which writes the same value back to the
				// new wrapper.
				m_checkBoxDeleteFolders.Checked = m_dataModelWrapper.OriginalViewModel.DeleteFolders;

				PopulateTargetVersionSettings();

				// true rebinds each grid to the new wrapper's lists; false elsewhere only
				// refreshes the list already bound.
				PopulateFiltersGrid( true );
				PopulateExpirationSettings();
				// The type icon editor is prepared before the overrides grid is bound, so icons
				// resolve when the rows first draw.
				PopulateTypeImageList();
				PopulateExpirationOverridesGrid( true );
			}

			// After an import this returns the wrapper ImportSettings built, not the one first
			// assigned.
			get
			{
				return m_dataModelWrapper;
			}
		}

		#endregion


		#region Events
		/// <summary>
		/// The save dialog starts with "*.xml" as the name, and DefaultExt adds ".xml" when a typed
		/// name has no extension.
		/// </summary>
		private void m_exportButton_Click(object sender, System.EventArgs e)
		{
			using( SaveFileDialog dlg = new SaveFileDialog() )
			{
				dlg.Filter = global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.ExportOrImportSettingsFilter;
				dlg.DefaultExt = "xml";
				dlg.FileName = "*.xml";

				if( System.Windows.Forms.DialogResult.OK == dlg.ShowDialog() )
				{
					try
					{
						// The confirmation appears only when export reports success. A thrown
						// error is shown with its message.
						if( this.m_dataModelWrapper.ExportSettings( dlg.FileName ) )
						{
							Library.ShowMessage( String.Format( global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.ExportSettingsMessage, dlg.FileName ),
                                                global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.SettingsPromptTitle,
															 ButtonConfiguration.OkOnly );
						}
					}
					catch( Exception ex )
					{
						// Only the exception message is put into the failure text.
						Library.ShowError( String.Format(global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.ExportSettingsFailed, ex.Message ) );
					}
				}
			}
		}

		private void m_importButton_Click(object sender, System.EventArgs e)
		{
			using( OpenFileDialog dlg = new OpenFileDialog() )
			{
				dlg.Filter = global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.ExportOrImportSettingsFilter;
				dlg.Multiselect = false;
				dlg.CheckFileExists = true;

				if( System.Windows.Forms.DialogResult.OK == dlg.ShowDialog() )
				{
					try
					{
						// An exception from ImportSettings is caught below, and the dialog stays
						// bound to the old settings because SettingsDataModel has not yet been
						// set.
						SettingsWrapper newSettings = this.m_dataModelWrapper.ImportSettings( dlg.FileName );
						// A null result leaves the current settings and grids as they are.
						if( null != newSettings )
						{
							SettingsDataModel = newSettings;

							Library.ShowMessage( String.Format( global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.ImportSettingsMessage, dlg.FileName ),
                                                global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.SettingsPromptTitle,
															 ButtonConfiguration.OkOnly );
						}
					}
					catch( Exception ex )
					{
						Library.ShowError( String.Format( global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.ImportSettingsFailed, ex.Message ),
															global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.SettingsImportError );
					}
				}
			}
		}

		private void m_helpButton_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		private void m_filterAddButton_Click(object sender, System.EventArgs e)
		{
			AddFilter();
		}

		private void m_filterRemoveButton_Click(object sender, System.EventArgs e)
		{
			RemoveFilter();
		}

		/// <summary>
		/// Raised after any filter cell is committed, including the SetRowCellValue calls in
		/// CustomDrawCell, MouseClick and SetSelectedRowCellValue, so each of those changes reaches
		/// the model row by row.
		/// </summary>
		private void m_filterGridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			AutoDeleteFilterWrapper wrapper = m_filterGridView.GetRow( e.RowHandle ) as AutoDeleteFilterWrapper;

			if( null != wrapper )
				this.m_dataModelWrapper.ModifyAutoDeleteFilter( wrapper);
		}

		private void m_filterAddBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			AddFilter();
		}

		private void m_filterRemoveBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			RemoveFilter();
		}

		private void m_filterGridControl_MouseUp(object sender, MouseEventArgs e)
		{
			if( MouseButtons.Right == e.Button)
			{
				// The remove item is enabled only when rows are selected.
				m_filterRemoveBarButtonItem.Enabled = m_filterGridView.SelectedRowsCount > 0;

				m_filterPopupMenu.ShowPopup( Cursor.Position);
			}
		}

		private void m_filterGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if( e.Column.FieldName == m_filterNameGridColumn.FieldName || e.Column.FieldName == m_filterExtensionsGridColumn.FieldName )
			{
				if(IsInvalidFilter( e.RowHandle ))
					e.Appearance.ForeColor = Color.Red;
			}
			// An invalid filter is forced to disabled while it is drawn. SetRowCellValue raises
			// CellValueChanged, so the disabled state also reaches the model through
			// ModifyAutoDeleteFilter. The Enabled check stops the redraw from setting it again.
			if( e.Column.FieldName == m_filterCheckStatusGridColumn.FieldName && IsInvalidFilter( e.RowHandle ))
			{
				AutoDeleteFilterWrapper wrapper = m_filterGridView.GetRow( e.RowHandle ) as AutoDeleteFilterWrapper;

				if(null != wrapper && wrapper.Enabled)
				{
					wrapper.Enabled = false;
					m_filterGridView.SetRowCellValue(e.RowHandle, e.Column, false );
				}
			}
		}

		private void m_filterCheckStatusRepositoryItemCheckEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// This cancels any attempt to tick the enabled box of an invalid filter.
			if( m_filterGridView.FocusedColumn.FieldName == m_filterCheckStatusGridColumn.FieldName && IsInvalidFilter( m_filterGridView.FocusedRowHandle ) )
				e.Cancel = true;
		}

		private void m_filterGridControl_MouseClick(object sender, MouseEventArgs e)
		{
				if(e.Button != MouseButtons.Left )
					return;

			GridHitInfo info =
				m_filterGridView.CalcHitInfo(e.Location);

				if( info.InRowCell )
				{
					// The editor is opened first so the click lands on the check editor rather
					// than only focusing the row.
					m_filterGridView.ShowEditorByMouse(null);

				// A plain click toggles the enabled box for the clicked row and every selected
				// row. With Ctrl held, the click only changes the selection.
				if( info.Column.FieldName == m_filterCheckStatusGridColumn.FieldName && (ModifierKeys & Keys.Control) == 0)
				{
					// The clicked cell gets the inverse of its current value and every other
					// selected row gets the same value. With rows 1, 2 and 4 selected and row 2's
					// box ticked, a click on row 2 clears all three.
					bool isEnabled = !(bool)m_filterGridView.GetRowCellValue(info.RowHandle, info.Column );
					m_filterGridView.SetRowCellValue( info.RowHandle, info.Column, isEnabled );
					SetSelectedRowCellValue( info.RowHandle, info.Column, isEnabled );
				}
				}
		}

		private void m_filterGridView_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// A change on the focused row is copied to the other selected rows only when that row
			// is itself part of the selection.
			if(e.Column.FieldName == m_filterCheckStatusGridColumn.FieldName  &&
				m_filterGridView.FocusedRowHandle == e.RowHandle &&  m_filterGridView.IsRowSelected( e.RowHandle ))
			{
				SetSelectedRowCellValue( e.RowHandle,  e.Column, e.Value );
			}
		}

		private void m_filterGridControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The Delete key removes all selected filters, like the remove button.
			if(e.KeyCode == Keys.Delete )
				RemoveFilter();
		}

		/// <summary>
		/// Copies one value into the same column of every other selected row. The current row does
		/// not need to be selected itself.
		/// </summary>
		private void SetSelectedRowCellValue( int currentRowHandle, GridColumn currentColumn, object value )
		{
			foreach( int selectedRow in m_filterGridView.GetSelectedRows() )
			{
				// The current row is skipped because it already holds the new value. Setting it
				// again would raise another change.
				if(selectedRow != currentRowHandle)
			  m_filterGridView.SetRowCellValue( selectedRow,  currentColumn, value);
			}
		}

		/// <summary>
		/// The remove button follows the selection; the popup remove item is set separately in
		/// MouseUp.
		/// </summary>
		private void m_filterGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			 m_filterRemoveButton.Enabled = m_filterGridView.SelectedRowsCount > 0;
		}

		/// <summary>
		/// No suppression flag guards this handler, so every change to Checked, the one in
		/// SettingsDataModel included, writes to the wrapper.
		/// </summary>
		private void m_checkBoxDeleteFolders_CheckedChanged(object sender, System.EventArgs e)
		{
			m_dataModelWrapper.ModifyDeleteFoldersSetting( m_checkBoxDeleteFolders.Checked );
		}

		private void m_vaultedExpirationCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The model is updated before the editors are enabled or disabled. Both steps read the
			// checkbox state.
			UpdateVaultedExpiration();
			SetVaultedExpirationEnabled();
		}

		private void m_nonVaultedExpirationCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
		  UpdateNonvaultedExpiration();
		  SetNonvaultedExpirationEnabled();
		}

		/// <summary>
		/// The spin, combo and checkbox handlers all send the full set of current editor values,
		/// not only the one that changed.
		/// </summary>
		private void m_vaultedTimeFrameSpinEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			UpdateVaultedExpiration();
		}

		private void m_nonVaultedTimeFrameSpinEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			UpdateNonvaultedExpiration();
		}

		private void m_vaultedTimeUnitImageComboBoxEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			  UpdateVaultedExpiration();
		}

		private void m_nonVaultedTimeUnitImageComboBoxEdit_EditValueChanged(object sender, System.EventArgs e)
		{
			UpdateNonvaultedExpiration();
		}

		private void m_expirationAddFileButton_Click(object sender, System.EventArgs e)
		{
			AddFilesForExpirationOverride();
		}

		private void m_expirationAddFolderButton_Click(object sender, System.EventArgs e)
		{
			AddFolderForExpirationOverride();
		}

		private void m_expirationRemoveButton_Click(object sender, System.EventArgs e)
		{
			RemoveExpirationOverride();
		}

		private void m_expirationOverrideGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			ExpirationOverrideWrapper wrapper = m_expirationOverrideGridView.GetRow( e.RowHandle ) as ExpirationOverrideWrapper;

			// Time edits and unit changes in the override grid are passed to the settings wrapper.
			if( null != wrapper )
				this.m_dataModelWrapper.ModifyExpirationOverride( wrapper );
		}

		private void m_expirationUnitRepositoryItemImageComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// The chosen unit is posted at once, so CellValueChanged hands it to the model.
			m_expirationOverrideGridView.PostEditor();
		}

		private void m_expirationOverrideAddFilesBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			AddFilesForExpirationOverride();
		}

		private void m_expirationOverrideAddFolderBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			AddFolderForExpirationOverride();
		}

		private void m_expirationOverrideRemoveBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			RemoveExpirationOverride();
		}

		/// <summary>
		/// Right-click handling for the override grid, matching the filter grid: the remove item
		/// follows the selection before the menu opens.
		/// </summary>
		private  void m_expirationOverrideGridControl_MouseUp(object sender, MouseEventArgs e)
		{
			if( MouseButtons.Right == e.Button)
			{
				m_expirationOverrideRemoveBarButtonItem.Enabled = m_expirationOverrideGridView.SelectedRowsCount > 0;

				m_expirationOverridePopupMenu.ShowPopup( Cursor.Position);
			}
		}

		private void m_expirationOverrideGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
		{
			// A new editor is built for each time cell so that "Never" rows can be read-only and
			// other rows masked.
			ExpirationOverrideWrapper wrapper = m_expirationOverrideGridView.GetRow(e.RowHandle ) as ExpirationOverrideWrapper;
			if( wrapper != null )
			{
				bool isVaultedField = (e.Column.FieldName == m_expirationVaultedTimeFrameGridColumn.FieldName );
				bool isNonVaultedField = (e.Column.FieldName == m_expirationNonVaultedTimeFrameGridColumn.FieldName );

				if(isVaultedField || isNonVaultedField)
				{
					// A new item is created each time the event fires and is not added to
					// RepositoryItems.
					RepositoryItemTextEdit textEditRepository = new RepositoryItemTextEdit();

					// A "Never" row shows the not-available text instead of a number, so its time
					// cells are read-only.
					if(wrapper.TimeUnit == TimeUnit.Never)
					 textEditRepository.ReadOnly = true;
					else{
				 textEditRepository.Mask.MaskType = MaskType.RegEx;
					 // The masks allow whole numbers 1 to 15 for vaulted files and 0 to 15 for
					 // non-vaulted files, the same ranges as the main spin edits. A vaulted value
					 // of 0 cannot be typed.
					 textEditRepository.Mask.EditMask =   isVaultedField ?  "[1-9]|1[0-5]" :  "[0-9]|1[0-5]";
						textEditRepository.Mask.ShowPlaceHolders = false;
					}
						// Only the two time columns get this editor; other columns keep the
						// editors set in InitializeComponent.
						e.RepositoryItem = textEditRepository;
				}
			}


		}

		private void m_expirationOverrideGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if( e.Column.FieldName == m_expirationLocalPathGridColumn.FieldName )
			{
				TextOptions options = e.Appearance.TextOptions;

				// The path is shortened in the middle, which keeps the drive and the file name
				// visible.
				if(options.Trimming != DevExpress.Utils.Trimming.EllipsisPath )
			  options.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
			}
		}

		/// <summary>
		/// The Delete key removes all selected overrides, like the remove button.
		/// </summary>
		private void m_expirationOverrideGridControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete )
				RemoveExpirationOverride();
		}

		private void m_expirationOverrideGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			m_expirationRemoveButton.Enabled = m_expirationOverrideGridView.SelectedRowsCount > 0;
		}

		#endregion

		private void m_toolTipController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
		{
			GridControl gc = e.SelectedControl as GridControl;
			// Only the local path column of the override grid gets its tooltip shortened.
			if( gc != null && gc == m_expirationOverrideGridControl)
			{
				GridToolTipInfo gtti = e.SelectedObject as GridToolTipInfo;
				if( gtti != null )
				{
					// Only cell tooltips are handled; headers and other hit objects are not
					// CellToolTipInfo and keep their tooltip.
					CellToolTipInfo ctti = gtti.Object as CellToolTipInfo;
					if( ctti != null && ctti.Column.FieldName == m_expirationLocalPathGridColumn.FieldName )
					{
						string tooltip = e.ToolTip;
						// Paths over 60 characters keep their last 57 behind "...", so the tooltip
						// stays at 60 characters. A 75-character path shows as "..." plus its
						// final 57 characters, with the file name at the end.
						if(tooltip != null && tooltip.Length > 60)
						 e.ToolTip = "..." + tooltip.Substring( tooltip.Length - 57);
					}
				}
			}
		}

		/// <summary>
		/// Both radio buttons share this handler, so one switch raises it twice: once for the box
		/// being cleared and once for the box being set.
		/// </summary>
		private void m_targetVersionChange(object sender, EventArgs e)
		{
			// This returns early while PopulateTargetVersionSettings moves the radios, so their
			// in-between states are not written to the model.
			if( InitializatingTargetVersionSettings() )
				return;

			// The enabled state is set before the model is updated. Choosing Latest clears the
			// released-biased box, which raises its own CheckedChanged and another update. The
			// update below then reads the cleared value, so Latest is never stored with
			// released-biased set.
			SetReleasedBiasedCheckBoxEnabledStatus();
			UpdateTargetVersionSettings();
		}

		/// <summary>
		/// Unlike the radio handler, this changes no enabled state; it only sends the current
		/// radios and box to the model.
		/// </summary>
		private void m_releasedBiasedCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if( InitializatingTargetVersionSettings() )
				return;

			UpdateTargetVersionSettings();
		}

		#region Form Drawing and Sizing

		protected override void XtraCommonDialog_Load(object sender, EventArgs e)
		{
			base.XtraCommonDialog_Load( sender, e );

			// The spin edit fonts are set after the base load, so they are not replaced by the
			// base dialog's appearance.
			m_vaultedTimeFrameSpinEdit.Font = Connectivity.Common.SystemFonts.IconTitleFont;
			m_nonVaultedTimeFrameSpinEdit.Font  = Connectivity.Common.SystemFonts.IconTitleFont;
		}


		#endregion

		/// <summary>
		/// The container disposed here holds the tooltip controller, bar manager and popup menus
		/// created with it in InitializeComponent; the base dialog is disposed after.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceSyncSettingsForm));
			this.m_filterGroupBox = new DevExpress.XtraEditors.GroupControl();
			this.m_filterGridControl = new DevExpress.XtraGrid.GridControl();
			this.m_filterGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_filterCheckStatusGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_filterCheckStatusRepositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.m_filterNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_filterExtensionsGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_filterRemoveButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_filterAddButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_filterLabel = new System.Windows.Forms.Label();
			this.m_expirationGroupBox = new DevExpress.XtraEditors.GroupControl();
			this.panel4 = new System.Windows.Forms.Panel();
			this.m_expirationOverrideGroupBox = new DevExpress.XtraEditors.GroupControl();
			this.m_expirationOverrideGridControl = new DevExpress.XtraGrid.GridControl();
			this.m_expirationOverrideGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_expirationTypeIconGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_expirationNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_expirationLocalPathGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_expirationNonVaultedTimeFrameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_expirationVaultedTimeFrameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_expirationUnitGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_expirationUnitRepositoryItemImageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.m_expirationRemoveButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_expirationAddFolderButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_expirationAddFileButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_expirationLabel = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.m_vaultedExpirationCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.m_nonVaultedTimeUnitImageComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.m_nonVaultedExpirationCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.m_vaultedTimeUnitImageComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.m_vaultedTimeFrameSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.m_nonVaultedTimeFrameSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.m_checkBoxDeleteFolders = new DevExpress.XtraEditors.CheckEdit();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.m_filterAddBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_filterRemoveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_expirationOverrideAddFilesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_expirationOverrideAddFolderBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_expirationOverrideRemoveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_importSettingsButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_exportSettingsButton = new DevExpress.XtraEditors.SimpleButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_versionTypeGroup = new DevExpress.XtraEditors.GroupControl();
			this.m_releasedBiasedCheckbox = new DevExpress.XtraEditors.CheckEdit();
			this.m_currentRevisionTypeRadioButton = new DevExpress.XtraEditors.CheckEdit();
			this.m_latestVersionTypeRadioButton = new DevExpress.XtraEditors.CheckEdit();
			this.m_filterPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_expirationOverridePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_filterGroupBox)).BeginInit();
			this.m_filterGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_filterGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_filterGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_filterCheckStatusRepositoryItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationGroupBox)).BeginInit();
			this.m_expirationGroupBox.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationOverrideGroupBox)).BeginInit();
			this.m_expirationOverrideGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationOverrideGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationOverrideGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationUnitRepositoryItemImageComboBox)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_vaultedExpirationCheckBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nonVaultedTimeUnitImageComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nonVaultedExpirationCheckBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_vaultedTimeUnitImageComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_vaultedTimeFrameSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nonVaultedTimeFrameSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_checkBoxDeleteFolders.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
			this.m_tableLayoutPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_versionTypeGroup)).BeginInit();
			this.m_versionTypeGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_releasedBiasedCheckbox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_currentRevisionTypeRadioButton.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_latestVersionTypeRadioButton.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_filterPopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationOverridePopupMenu)).BeginInit();
			this.SuspendLayout();
			// 
			// m_filterGroupBox
			// 
			this.m_tableLayoutPanel.SetColumnSpan(this.m_filterGroupBox, 2);
			this.m_filterGroupBox.Controls.Add(this.m_filterGridControl);
			this.m_filterGroupBox.Controls.Add(this.m_filterRemoveButton);
			this.m_filterGroupBox.Controls.Add(this.m_filterAddButton);
			this.m_filterGroupBox.Controls.Add(this.m_filterLabel);
			resources.ApplyResources(this.m_filterGroupBox, "m_filterGroupBox");
			this.m_filterGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
			this.m_filterGroupBox.Name = "m_filterGroupBox";
			// 
			// m_filterGridControl
			// 
			resources.ApplyResources(this.m_filterGridControl, "m_filterGridControl");
			this.m_filterGridControl.MainView = this.m_filterGridView;
			this.m_filterGridControl.Name = "m_filterGridControl";
			this.m_filterGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_filterCheckStatusRepositoryItemCheckEdit});
			this.m_filterGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_filterGridView});
			this.m_filterGridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_filterGridControl_KeyDown);
			this.m_filterGridControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_filterGridControl_MouseClick);
			this.m_filterGridControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_filterGridControl_MouseUp);
			// 
			// m_filterGridView
			// 
			this.m_filterGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_filterCheckStatusGridColumn,
            this.m_filterNameGridColumn,
            this.m_filterExtensionsGridColumn});
			this.m_filterGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.m_filterGridView.GridControl = this.m_filterGridControl;
			this.m_filterGridView.Name = "m_filterGridView";
			this.m_filterGridView.OptionsCustomization.AllowColumnMoving = false;
			this.m_filterGridView.OptionsCustomization.AllowFilter = false;
			this.m_filterGridView.OptionsCustomization.AllowGroup = false;
			this.m_filterGridView.OptionsMenu.EnableColumnMenu = false;
			this.m_filterGridView.OptionsNavigation.UseTabKey = false;
			this.m_filterGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_filterGridView.OptionsSelection.MultiSelect = true;
			this.m_filterGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.m_filterGridView.OptionsView.ShowGroupPanel = false;
			this.m_filterGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_filterGridView_CustomDrawCell);
			this.m_filterGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_filterGridView_SelectionChanged);
			this.m_filterGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.m_filterGridView_CellValueChanged);
			this.m_filterGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.m_filterGridView_CellValueChanging);
			// 
			// m_filterCheckStatusGridColumn
			// 
			resources.ApplyResources(this.m_filterCheckStatusGridColumn, "m_filterCheckStatusGridColumn");
			this.m_filterCheckStatusGridColumn.ColumnEdit = this.m_filterCheckStatusRepositoryItemCheckEdit;
			this.m_filterCheckStatusGridColumn.FieldName = "Enabled";
			this.m_filterCheckStatusGridColumn.Name = "m_filterCheckStatusGridColumn";
			this.m_filterCheckStatusGridColumn.OptionsColumn.AllowSize = false;
			this.m_filterCheckStatusGridColumn.OptionsColumn.ShowCaption = false;
			// 
			// m_filterCheckStatusRepositoryItemCheckEdit
			// 
			resources.ApplyResources(this.m_filterCheckStatusRepositoryItemCheckEdit, "m_filterCheckStatusRepositoryItemCheckEdit");
			this.m_filterCheckStatusRepositoryItemCheckEdit.Name = "m_filterCheckStatusRepositoryItemCheckEdit";
			this.m_filterCheckStatusRepositoryItemCheckEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.m_filterCheckStatusRepositoryItemCheckEdit_EditValueChanging);
			// 
			// m_filterNameGridColumn
			// 
			resources.ApplyResources(this.m_filterNameGridColumn, "m_filterNameGridColumn");
			this.m_filterNameGridColumn.FieldName = "Name";
			this.m_filterNameGridColumn.Name = "m_filterNameGridColumn";
			// 
			// m_filterExtensionsGridColumn
			// 
			resources.ApplyResources(this.m_filterExtensionsGridColumn, "m_filterExtensionsGridColumn");
			this.m_filterExtensionsGridColumn.FieldName = "Extensions";
			this.m_filterExtensionsGridColumn.Name = "m_filterExtensionsGridColumn";
			// 
			// m_filterRemoveButton
			// 
			resources.ApplyResources(this.m_filterRemoveButton, "m_filterRemoveButton");
			this.m_filterRemoveButton.Name = "m_filterRemoveButton";
			this.m_filterRemoveButton.Click += new System.EventHandler(this.m_filterRemoveButton_Click);
			// 
			// m_filterAddButton
			// 
			resources.ApplyResources(this.m_filterAddButton, "m_filterAddButton");
			this.m_filterAddButton.Name = "m_filterAddButton";
			this.m_filterAddButton.Click += new System.EventHandler(this.m_filterAddButton_Click);
			// 
			// m_filterLabel
			// 
			resources.ApplyResources(this.m_filterLabel, "m_filterLabel");
			this.m_filterLabel.Name = "m_filterLabel";
			// 
			// m_expirationGroupBox
			// 
			this.m_tableLayoutPanel.SetColumnSpan(this.m_expirationGroupBox, 2);
			this.m_expirationGroupBox.Controls.Add(this.panel4);
			this.m_expirationGroupBox.Controls.Add(this.panel3);
			resources.ApplyResources(this.m_expirationGroupBox, "m_expirationGroupBox");
			this.m_expirationGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
			this.m_expirationGroupBox.Name = "m_expirationGroupBox";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.m_expirationOverrideGroupBox);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// m_expirationOverrideGroupBox
			// 
			this.m_expirationOverrideGroupBox.Controls.Add(this.m_expirationOverrideGridControl);
			this.m_expirationOverrideGroupBox.Controls.Add(this.m_expirationRemoveButton);
			this.m_expirationOverrideGroupBox.Controls.Add(this.m_expirationAddFolderButton);
			this.m_expirationOverrideGroupBox.Controls.Add(this.m_expirationAddFileButton);
			this.m_expirationOverrideGroupBox.Controls.Add(this.m_expirationLabel);
			resources.ApplyResources(this.m_expirationOverrideGroupBox, "m_expirationOverrideGroupBox");
			this.m_expirationOverrideGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
			this.m_expirationOverrideGroupBox.Name = "m_expirationOverrideGroupBox";
			// 
			// m_expirationOverrideGridControl
			// 
			resources.ApplyResources(this.m_expirationOverrideGridControl, "m_expirationOverrideGridControl");
			this.m_expirationOverrideGridControl.MainView = this.m_expirationOverrideGridView;
			this.m_expirationOverrideGridControl.Name = "m_expirationOverrideGridControl";
			this.m_expirationOverrideGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_expirationUnitRepositoryItemImageComboBox});
			this.m_expirationOverrideGridControl.ToolTipController = this.m_toolTipController;
			this.m_expirationOverrideGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_expirationOverrideGridView});
			this.m_expirationOverrideGridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_expirationOverrideGridControl_KeyDown);
			this.m_expirationOverrideGridControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_expirationOverrideGridControl_MouseUp);
			// 
			// m_expirationOverrideGridView
			// 
			this.m_expirationOverrideGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_expirationTypeIconGridColumn,
            this.m_expirationNameGridColumn,
            this.m_expirationLocalPathGridColumn,
            this.m_expirationNonVaultedTimeFrameGridColumn,
            this.m_expirationVaultedTimeFrameGridColumn,
            this.m_expirationUnitGridColumn});
			this.m_expirationOverrideGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.m_expirationOverrideGridView.GridControl = this.m_expirationOverrideGridControl;
			this.m_expirationOverrideGridView.Name = "m_expirationOverrideGridView";
			this.m_expirationOverrideGridView.OptionsCustomization.AllowColumnMoving = false;
			this.m_expirationOverrideGridView.OptionsCustomization.AllowFilter = false;
			this.m_expirationOverrideGridView.OptionsCustomization.AllowGroup = false;
			this.m_expirationOverrideGridView.OptionsMenu.EnableColumnMenu = false;
			this.m_expirationOverrideGridView.OptionsNavigation.UseTabKey = false;
			this.m_expirationOverrideGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_expirationOverrideGridView.OptionsSelection.MultiSelect = true;
			this.m_expirationOverrideGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.m_expirationOverrideGridView.OptionsView.ShowGroupPanel = false;
			this.m_expirationOverrideGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_expirationOverrideGridView_CustomDrawCell);
			this.m_expirationOverrideGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.m_expirationOverrideGridView_CustomRowCellEdit);
			this.m_expirationOverrideGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_expirationOverrideGridView_SelectionChanged);
			this.m_expirationOverrideGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.m_expirationOverrideGridView_CellValueChanged);
			// 
			// m_expirationTypeIconGridColumn
			// 
			resources.ApplyResources(this.m_expirationTypeIconGridColumn, "m_expirationTypeIconGridColumn");
			this.m_expirationTypeIconGridColumn.FieldName = "Type";
			this.m_expirationTypeIconGridColumn.Name = "m_expirationTypeIconGridColumn";
			this.m_expirationTypeIconGridColumn.OptionsColumn.AllowEdit = false;
			this.m_expirationTypeIconGridColumn.OptionsColumn.AllowSize = false;
			this.m_expirationTypeIconGridColumn.OptionsColumn.ReadOnly = true;
			this.m_expirationTypeIconGridColumn.OptionsColumn.ShowCaption = false;
			// 
			// m_expirationNameGridColumn
			// 
			resources.ApplyResources(this.m_expirationNameGridColumn, "m_expirationNameGridColumn");
			this.m_expirationNameGridColumn.FieldName = "Name";
			this.m_expirationNameGridColumn.Name = "m_expirationNameGridColumn";
			this.m_expirationNameGridColumn.OptionsColumn.AllowEdit = false;
			this.m_expirationNameGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_expirationLocalPathGridColumn
			// 
			resources.ApplyResources(this.m_expirationLocalPathGridColumn, "m_expirationLocalPathGridColumn");
			this.m_expirationLocalPathGridColumn.FieldName = "Path";
			this.m_expirationLocalPathGridColumn.Name = "m_expirationLocalPathGridColumn";
			this.m_expirationLocalPathGridColumn.OptionsColumn.AllowEdit = false;
			this.m_expirationLocalPathGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_expirationNonVaultedTimeFrameGridColumn
			// 
			resources.ApplyResources(this.m_expirationNonVaultedTimeFrameGridColumn, "m_expirationNonVaultedTimeFrameGridColumn");
			this.m_expirationNonVaultedTimeFrameGridColumn.FieldName = "NonVaultedTimeValue";
			this.m_expirationNonVaultedTimeFrameGridColumn.Name = "m_expirationNonVaultedTimeFrameGridColumn";
			// 
			// m_expirationVaultedTimeFrameGridColumn
			// 
			resources.ApplyResources(this.m_expirationVaultedTimeFrameGridColumn, "m_expirationVaultedTimeFrameGridColumn");
			this.m_expirationVaultedTimeFrameGridColumn.FieldName = "VaultedTimeValue";
			this.m_expirationVaultedTimeFrameGridColumn.Name = "m_expirationVaultedTimeFrameGridColumn";
			// 
			// m_expirationUnitGridColumn
			// 
			resources.ApplyResources(this.m_expirationUnitGridColumn, "m_expirationUnitGridColumn");
			this.m_expirationUnitGridColumn.ColumnEdit = this.m_expirationUnitRepositoryItemImageComboBox;
			this.m_expirationUnitGridColumn.FieldName = "TimeUnit";
			this.m_expirationUnitGridColumn.Name = "m_expirationUnitGridColumn";
			// 
			// m_expirationUnitRepositoryItemImageComboBox
			// 
			resources.ApplyResources(this.m_expirationUnitRepositoryItemImageComboBox, "m_expirationUnitRepositoryItemImageComboBox");
			this.m_expirationUnitRepositoryItemImageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_expirationUnitRepositoryItemImageComboBox.Buttons"))))});
			this.m_expirationUnitRepositoryItemImageComboBox.Name = "m_expirationUnitRepositoryItemImageComboBox";
			this.m_expirationUnitRepositoryItemImageComboBox.SelectedValueChanged += new System.EventHandler(this.m_expirationUnitRepositoryItemImageComboBox_SelectedValueChanged);
			// 
			// m_toolTipController
			// 
			this.m_toolTipController.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.m_toolTipController_BeforeShow);
			// 
			// m_expirationRemoveButton
			// 
			resources.ApplyResources(this.m_expirationRemoveButton, "m_expirationRemoveButton");
			this.m_expirationRemoveButton.Name = "m_expirationRemoveButton";
			this.m_expirationRemoveButton.Click += new System.EventHandler(this.m_expirationRemoveButton_Click);
			// 
			// m_expirationAddFolderButton
			// 
			resources.ApplyResources(this.m_expirationAddFolderButton, "m_expirationAddFolderButton");
			this.m_expirationAddFolderButton.Name = "m_expirationAddFolderButton";
			this.m_expirationAddFolderButton.Click += new System.EventHandler(this.m_expirationAddFolderButton_Click);
			// 
			// m_expirationAddFileButton
			// 
			resources.ApplyResources(this.m_expirationAddFileButton, "m_expirationAddFileButton");
			this.m_expirationAddFileButton.Name = "m_expirationAddFileButton";
			this.m_expirationAddFileButton.Click += new System.EventHandler(this.m_expirationAddFileButton_Click);
			// 
			// m_expirationLabel
			// 
			resources.ApplyResources(this.m_expirationLabel, "m_expirationLabel");
			this.m_expirationLabel.Name = "m_expirationLabel";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Transparent;
			this.panel3.Controls.Add(this.m_vaultedExpirationCheckBox);
			this.panel3.Controls.Add(this.m_nonVaultedTimeUnitImageComboBoxEdit);
			this.panel3.Controls.Add(this.m_nonVaultedExpirationCheckBox);
			this.panel3.Controls.Add(this.m_vaultedTimeUnitImageComboBoxEdit);
			this.panel3.Controls.Add(this.m_vaultedTimeFrameSpinEdit);
			this.panel3.Controls.Add(this.m_nonVaultedTimeFrameSpinEdit);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// m_vaultedExpirationCheckBox
			// 
			resources.ApplyResources(this.m_vaultedExpirationCheckBox, "m_vaultedExpirationCheckBox");
			this.m_vaultedExpirationCheckBox.Name = "m_vaultedExpirationCheckBox";
			this.m_vaultedExpirationCheckBox.Properties.AutoWidth = true;
			this.m_vaultedExpirationCheckBox.Properties.Caption = resources.GetString("m_vaultedExpirationCheckBox.Properties.Caption");
			this.m_vaultedExpirationCheckBox.CheckedChanged += new System.EventHandler(this.m_vaultedExpirationCheckBox_CheckedChanged);
			// 
			// m_nonVaultedTimeUnitImageComboBoxEdit
			// 
			resources.ApplyResources(this.m_nonVaultedTimeUnitImageComboBoxEdit, "m_nonVaultedTimeUnitImageComboBoxEdit");
			this.m_nonVaultedTimeUnitImageComboBoxEdit.Name = "m_nonVaultedTimeUnitImageComboBoxEdit";
			this.m_nonVaultedTimeUnitImageComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_nonVaultedTimeUnitImageComboBoxEdit.Properties.Buttons"))))});
			this.m_nonVaultedTimeUnitImageComboBoxEdit.EditValueChanged += new System.EventHandler(this.m_nonVaultedTimeUnitImageComboBoxEdit_EditValueChanged);
			// 
			// m_nonVaultedExpirationCheckBox
			// 
			resources.ApplyResources(this.m_nonVaultedExpirationCheckBox, "m_nonVaultedExpirationCheckBox");
			this.m_nonVaultedExpirationCheckBox.Name = "m_nonVaultedExpirationCheckBox";
			this.m_nonVaultedExpirationCheckBox.Properties.AutoWidth = true;
			this.m_nonVaultedExpirationCheckBox.Properties.Caption = resources.GetString("m_nonVaultedExpirationCheckBox.Properties.Caption");
			this.m_nonVaultedExpirationCheckBox.CheckedChanged += new System.EventHandler(this.m_nonVaultedExpirationCheckBox_CheckedChanged);
			// 
			// m_vaultedTimeUnitImageComboBoxEdit
			// 
			resources.ApplyResources(this.m_vaultedTimeUnitImageComboBoxEdit, "m_vaultedTimeUnitImageComboBoxEdit");
			this.m_vaultedTimeUnitImageComboBoxEdit.Name = "m_vaultedTimeUnitImageComboBoxEdit";
			this.m_vaultedTimeUnitImageComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_vaultedTimeUnitImageComboBoxEdit.Properties.Buttons"))))});
			this.m_vaultedTimeUnitImageComboBoxEdit.ToolTip = global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TooltipVaultedTimeUnits;
			this.m_vaultedTimeUnitImageComboBoxEdit.EditValueChanged += new System.EventHandler(this.m_vaultedTimeUnitImageComboBoxEdit_EditValueChanged);
			// 
			// m_vaultedTimeFrameSpinEdit
			// 
			resources.ApplyResources(this.m_vaultedTimeFrameSpinEdit, "m_vaultedTimeFrameSpinEdit");
			this.m_vaultedTimeFrameSpinEdit.Name = "m_vaultedTimeFrameSpinEdit";
			this.m_vaultedTimeFrameSpinEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.m_vaultedTimeFrameSpinEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.m_vaultedTimeFrameSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_vaultedTimeFrameSpinEdit.Properties.IsFloatValue = false;
			this.m_vaultedTimeFrameSpinEdit.Properties.Mask.EditMask = resources.GetString("m_vaultedTimeFrameSpinEdit.Properties.Mask.EditMask");
			this.m_vaultedTimeFrameSpinEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("m_vaultedTimeFrameSpinEdit.Properties.Mask.MaskType")));
			this.m_vaultedTimeFrameSpinEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("m_vaultedTimeFrameSpinEdit.Properties.Mask.ShowPlaceHolders")));
			this.m_vaultedTimeFrameSpinEdit.Properties.MaxValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
			this.m_vaultedTimeFrameSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_vaultedTimeFrameSpinEdit.ToolTip = global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TooltipVaultedExpirationTime;
			this.m_vaultedTimeFrameSpinEdit.EditValueChanged += new System.EventHandler(this.m_vaultedTimeFrameSpinEdit_EditValueChanged);
			// 
			// m_nonVaultedTimeFrameSpinEdit
			// 
			resources.ApplyResources(this.m_nonVaultedTimeFrameSpinEdit, "m_nonVaultedTimeFrameSpinEdit");
			this.m_nonVaultedTimeFrameSpinEdit.Name = "m_nonVaultedTimeFrameSpinEdit";
			this.m_nonVaultedTimeFrameSpinEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.m_nonVaultedTimeFrameSpinEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.m_nonVaultedTimeFrameSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_nonVaultedTimeFrameSpinEdit.Properties.IsFloatValue = false;
			this.m_nonVaultedTimeFrameSpinEdit.Properties.Mask.EditMask = resources.GetString("m_nonVaultedTimeFrameSpinEdit.Properties.Mask.EditMask");
			this.m_nonVaultedTimeFrameSpinEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("m_nonVaultedTimeFrameSpinEdit.Properties.Mask.MaskType")));
			this.m_nonVaultedTimeFrameSpinEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("m_nonVaultedTimeFrameSpinEdit.Properties.Mask.ShowPlaceHolders")));
			this.m_nonVaultedTimeFrameSpinEdit.Properties.MaxValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
			this.m_nonVaultedTimeFrameSpinEdit.ToolTip = global::Connectivity.Explorer.WorkspaceSyncGUI.Resource.TooltipNonVaultedExpirationTime;
			this.m_nonVaultedTimeFrameSpinEdit.EditValueChanged += new System.EventHandler(this.m_nonVaultedTimeFrameSpinEdit_EditValueChanged);
			// 
			// m_checkBoxDeleteFolders
			// 
			this.m_tableLayoutPanel.SetColumnSpan(this.m_checkBoxDeleteFolders, 2);
			resources.ApplyResources(this.m_checkBoxDeleteFolders, "m_checkBoxDeleteFolders");
			this.m_checkBoxDeleteFolders.Name = "m_checkBoxDeleteFolders";
			this.m_checkBoxDeleteFolders.Properties.AutoWidth = true;
			this.m_checkBoxDeleteFolders.Properties.Caption = resources.GetString("m_checkBoxDeleteFolders.Properties.Caption");
			this.m_checkBoxDeleteFolders.CheckedChanged += new System.EventHandler(this.m_checkBoxDeleteFolders_CheckedChanged);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.barDockControlTop.Manager = this.m_barManager;
			// 
			// m_barManager
			// 
			this.m_barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_barManager.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_barManager.Categories1")))});
			this.m_barManager.DockControls.Add(this.barDockControlTop);
			this.m_barManager.DockControls.Add(this.barDockControlBottom);
			this.m_barManager.DockControls.Add(this.barDockControlLeft);
			this.m_barManager.DockControls.Add(this.barDockControlRight);
			this.m_barManager.Form = this;
			this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_filterAddBarButtonItem,
            this.m_filterRemoveBarButtonItem,
            this.m_expirationOverrideAddFilesBarButtonItem,
            this.m_expirationOverrideAddFolderBarButtonItem,
            this.m_expirationOverrideRemoveBarButtonItem});
			this.m_barManager.MaxItemId = 6;
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.Manager = this.m_barManager;
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.Manager = this.m_barManager;
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.Manager = this.m_barManager;
			// 
			// m_filterAddBarButtonItem
			// 
			resources.ApplyResources(this.m_filterAddBarButtonItem, "m_filterAddBarButtonItem");
			this.m_filterAddBarButtonItem.CategoryGuid = new System.Guid("53646d41-a079-4ef2-9df4-c5bcf4b08733");
			this.m_filterAddBarButtonItem.Id = 0;
			this.m_filterAddBarButtonItem.Name = "m_filterAddBarButtonItem";
			this.m_filterAddBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_filterAddBarButtonItem_ItemClick);
			// 
			// m_filterRemoveBarButtonItem
			// 
			resources.ApplyResources(this.m_filterRemoveBarButtonItem, "m_filterRemoveBarButtonItem");
			this.m_filterRemoveBarButtonItem.CategoryGuid = new System.Guid("53646d41-a079-4ef2-9df4-c5bcf4b08733");
			this.m_filterRemoveBarButtonItem.Id = 1;
			this.m_filterRemoveBarButtonItem.Name = "m_filterRemoveBarButtonItem";
			this.m_filterRemoveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_filterRemoveBarButtonItem_ItemClick);
			// 
			// m_expirationOverrideAddFilesBarButtonItem
			// 
			resources.ApplyResources(this.m_expirationOverrideAddFilesBarButtonItem, "m_expirationOverrideAddFilesBarButtonItem");
			this.m_expirationOverrideAddFilesBarButtonItem.CategoryGuid = new System.Guid("79ad0882-91bc-4eee-a85d-b29237bd102b");
			this.m_expirationOverrideAddFilesBarButtonItem.Id = 2;
			this.m_expirationOverrideAddFilesBarButtonItem.Name = "m_expirationOverrideAddFilesBarButtonItem";
			this.m_expirationOverrideAddFilesBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_expirationOverrideAddFilesBarButtonItem_ItemClick);
			// 
			// m_expirationOverrideAddFolderBarButtonItem
			// 
			resources.ApplyResources(this.m_expirationOverrideAddFolderBarButtonItem, "m_expirationOverrideAddFolderBarButtonItem");
			this.m_expirationOverrideAddFolderBarButtonItem.CategoryGuid = new System.Guid("79ad0882-91bc-4eee-a85d-b29237bd102b");
			this.m_expirationOverrideAddFolderBarButtonItem.Id = 3;
			this.m_expirationOverrideAddFolderBarButtonItem.Name = "m_expirationOverrideAddFolderBarButtonItem";
			this.m_expirationOverrideAddFolderBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_expirationOverrideAddFolderBarButtonItem_ItemClick);
			// 
			// m_expirationOverrideRemoveBarButtonItem
			// 
			resources.ApplyResources(this.m_expirationOverrideRemoveBarButtonItem, "m_expirationOverrideRemoveBarButtonItem");
			this.m_expirationOverrideRemoveBarButtonItem.CategoryGuid = new System.Guid("79ad0882-91bc-4eee-a85d-b29237bd102b");
			this.m_expirationOverrideRemoveBarButtonItem.Id = 4;
			this.m_expirationOverrideRemoveBarButtonItem.Name = "m_expirationOverrideRemoveBarButtonItem";
			this.m_expirationOverrideRemoveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_expirationOverrideRemoveBarButtonItem_ItemClick);
			// 
			// m_tableLayoutPanel
			// 
			this.m_tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
			this.m_tableLayoutPanel.Controls.Add(this.m_filterGroupBox, 1, 2);
			this.m_tableLayoutPanel.Controls.Add(this.m_expirationGroupBox, 1, 3);
			this.m_tableLayoutPanel.Controls.Add(this.panel1, 1, 5);
			this.m_tableLayoutPanel.Controls.Add(this.panel2, 2, 5);
			this.m_tableLayoutPanel.Controls.Add(this.m_checkBoxDeleteFolders, 1, 4);
			this.m_tableLayoutPanel.Controls.Add(this.m_versionTypeGroup, 1, 1);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_importSettingsButton);
			this.panel1.Controls.Add(this.m_exportSettingsButton);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.m_helpProviderDialog.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
			// 
			// m_importSettingsButton
			// 
			resources.ApplyResources(this.m_importSettingsButton, "m_importSettingsButton");
			this.m_importSettingsButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this.m_importSettingsButton.Name = "m_importSettingsButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_importSettingsButton, ((bool)(resources.GetObject("m_importSettingsButton.ShowHelp"))));
			this.m_importSettingsButton.Click += new System.EventHandler(this.m_importButton_Click);
			// 
			// m_exportSettingsButton
			// 
			resources.ApplyResources(this.m_exportSettingsButton, "m_exportSettingsButton");
			this.m_exportSettingsButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this.m_exportSettingsButton.Name = "m_exportSettingsButton";
			this.m_exportSettingsButton.Click += new System.EventHandler(this.m_exportButton_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.m_okButton);
			this.panel2.Controls.Add(this.m_helpButton);
			this.panel2.Controls.Add(this.m_cancelButton);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			this.m_helpProviderDialog.SetShowHelp(this.panel2, ((bool)(resources.GetObject("panel2.ShowHelp"))));
			// 
			// m_okButton
			// 
			resources.ApplyResources(this.m_okButton, "m_okButton");
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Name = "m_okButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
			// 
			// m_helpButton
			// 
			resources.ApplyResources(this.m_helpButton, "m_helpButton");
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
			this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
			// 
			// m_cancelButton
			// 
			resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
			// 
			// m_versionTypeGroup
			// 
			this.m_tableLayoutPanel.SetColumnSpan(this.m_versionTypeGroup, 2);
			this.m_versionTypeGroup.Controls.Add(this.m_releasedBiasedCheckbox);
			this.m_versionTypeGroup.Controls.Add(this.m_currentRevisionTypeRadioButton);
			this.m_versionTypeGroup.Controls.Add(this.m_latestVersionTypeRadioButton);
			resources.ApplyResources(this.m_versionTypeGroup, "m_versionTypeGroup");
			this.m_versionTypeGroup.GroupStyle = DevExpress.Utils.GroupStyle.Light;
			this.m_versionTypeGroup.Name = "m_versionTypeGroup";
			this.m_helpProviderDialog.SetShowHelp(this.m_versionTypeGroup, ((bool)(resources.GetObject("m_versionTypeGroup.ShowHelp"))));
			// 
			// m_releasedBiasedCheckbox
			// 
			resources.ApplyResources(this.m_releasedBiasedCheckbox, "m_releasedBiasedCheckbox");
			this.m_releasedBiasedCheckbox.Name = "m_releasedBiasedCheckbox";
			this.m_releasedBiasedCheckbox.Properties.AutoWidth = true;
			this.m_releasedBiasedCheckbox.Properties.Caption = resources.GetString("m_releasedBiasedCheckbox.Properties.Caption");
			this.m_releasedBiasedCheckbox.CheckedChanged += new System.EventHandler(this.m_releasedBiasedCheckbox_CheckedChanged);
			// 
			// m_currentRevisionTypeRadioButton
			// 
			resources.ApplyResources(this.m_currentRevisionTypeRadioButton, "m_currentRevisionTypeRadioButton");
			this.m_currentRevisionTypeRadioButton.Name = "m_currentRevisionTypeRadioButton";
			this.m_currentRevisionTypeRadioButton.Properties.AutoWidth = true;
			this.m_currentRevisionTypeRadioButton.Properties.Caption = resources.GetString("m_currentRevisionTypeRadioButton.Properties.Caption");
			this.m_currentRevisionTypeRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.m_currentRevisionTypeRadioButton.Properties.RadioGroupIndex = 1;
			this.m_currentRevisionTypeRadioButton.TabStop = false;
			this.m_currentRevisionTypeRadioButton.CheckedChanged += new System.EventHandler(this.m_targetVersionChange);
			// 
			// m_latestVersionTypeRadioButton
			// 
			resources.ApplyResources(this.m_latestVersionTypeRadioButton, "m_latestVersionTypeRadioButton");
			this.m_latestVersionTypeRadioButton.Name = "m_latestVersionTypeRadioButton";
			this.m_latestVersionTypeRadioButton.Properties.AutoWidth = true;
			this.m_latestVersionTypeRadioButton.Properties.Caption = resources.GetString("m_latestVersionTypeRadioButton.Properties.Caption");
			this.m_latestVersionTypeRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.m_latestVersionTypeRadioButton.Properties.RadioGroupIndex = 1;
			this.m_latestVersionTypeRadioButton.TabStop = false;
			this.m_latestVersionTypeRadioButton.CheckedChanged += new System.EventHandler(this.m_targetVersionChange);
			// 
			// m_filterPopupMenu
			// 
			this.m_filterPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_filterAddBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_filterRemoveBarButtonItem, true)});
			this.m_filterPopupMenu.Manager = this.m_barManager;
			this.m_filterPopupMenu.Name = "m_filterPopupMenu";
			// 
			// m_expirationOverridePopupMenu
			// 
			this.m_expirationOverridePopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_expirationOverrideAddFilesBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_expirationOverrideAddFolderBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_expirationOverrideRemoveBarButtonItem, true)});
			this.m_expirationOverridePopupMenu.Manager = this.m_barManager;
			this.m_expirationOverridePopupMenu.Name = "m_expirationOverridePopupMenu";
			// 
			// WorkspaceSyncSettingsForm
			// 
			this.AcceptButton = this.m_okButton;
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_cancelButton;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.HelpKeyword = "ID_WORKSPACESYNCSETTINGS.htm";
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "WorkspaceSyncSettingsForm";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			((System.ComponentModel.ISupportInitialize)(this.m_filterGroupBox)).EndInit();
			this.m_filterGroupBox.ResumeLayout(false);
			this.m_filterGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_filterGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_filterGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_filterCheckStatusRepositoryItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationGroupBox)).EndInit();
			this.m_expirationGroupBox.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_expirationOverrideGroupBox)).EndInit();
			this.m_expirationOverrideGroupBox.ResumeLayout(false);
			this.m_expirationOverrideGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationOverrideGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationOverrideGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationUnitRepositoryItemImageComboBox)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_vaultedExpirationCheckBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nonVaultedTimeUnitImageComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nonVaultedExpirationCheckBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_vaultedTimeUnitImageComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_vaultedTimeFrameSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nonVaultedTimeFrameSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_checkBoxDeleteFolders.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.m_tableLayoutPanel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_versionTypeGroup)).EndInit();
			this.m_versionTypeGroup.ResumeLayout(false);
			this.m_versionTypeGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_releasedBiasedCheckbox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_currentRevisionTypeRadioButton.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_latestVersionTypeRadioButton.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_filterPopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_expirationOverridePopupMenu)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Data members
		/// <summary>
		/// Owns the components created with it in InitializeComponent and is released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.GroupControl m_filterGroupBox;
		private DevExpress.XtraGrid.GridControl m_filterGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView m_filterGridView;
		private DevExpress.XtraEditors.SimpleButton m_filterRemoveButton;
		private DevExpress.XtraEditors.SimpleButton m_filterAddButton;
		private System.Windows.Forms.Label m_filterLabel;
		private DevExpress.XtraEditors.GroupControl m_expirationGroupBox;
			private DevExpress.XtraEditors.CheckEdit m_nonVaultedExpirationCheckBox;
		private DevExpress.XtraEditors.CheckEdit m_vaultedExpirationCheckBox;
		private DevExpress.XtraEditors.GroupControl m_expirationOverrideGroupBox;
		private DevExpress.XtraEditors.SpinEdit m_nonVaultedTimeFrameSpinEdit;
		/// <summary>
		/// InitializeComponent sets this spin to 1 through 15; the non-vaulted spin has only its
		/// maximum of 15 set there.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit m_vaultedTimeFrameSpinEdit;
		private DevExpress.XtraGrid.GridControl m_expirationOverrideGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView m_expirationOverrideGridView;
		private DevExpress.XtraEditors.SimpleButton m_expirationRemoveButton;
		private DevExpress.XtraEditors.SimpleButton m_expirationAddFolderButton;
		private DevExpress.XtraEditors.SimpleButton m_expirationAddFileButton;
		private System.Windows.Forms.Label m_expirationLabel;
		private DevExpress.XtraGrid.Columns.GridColumn m_filterNameGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_filterExtensionsGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_filterCheckStatusGridColumn;
		/// <summary>
		/// Its EditValueChanging handler cancels ticking the enabled box of an invalid filter.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_filterCheckStatusRepositoryItemCheckEdit;
		private DevExpress.XtraGrid.Columns.GridColumn m_expirationTypeIconGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_expirationNameGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_expirationLocalPathGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_expirationNonVaultedTimeFrameGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_expirationVaultedTimeFrameGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn m_expirationUnitGridColumn;
		private DevExpress.XtraEditors.ImageComboBoxEdit m_nonVaultedTimeUnitImageComboBoxEdit;
		private DevExpress.XtraEditors.ImageComboBoxEdit m_vaultedTimeUnitImageComboBoxEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_expirationUnitRepositoryItemImageComboBox;
		private DevExpress.XtraBars.PopupMenu m_filterPopupMenu;
		/// <summary>
		/// The constructor assigns this to the dialog's BarManager after Init has set the bar item
		/// glyphs.
		/// </summary>
		private DevExpress.XtraBars.BarManager m_barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.PopupMenu m_expirationOverridePopupMenu;
		private DevExpress.XtraBars.BarButtonItem m_filterAddBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem m_filterRemoveBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem m_expirationOverrideAddFilesBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem m_expirationOverrideAddFolderBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem m_expirationOverrideRemoveBarButtonItem;
		private DevExpress.Utils.ToolTipController m_toolTipController;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraEditors.SimpleButton m_importSettingsButton;
		private DevExpress.XtraEditors.SimpleButton m_exportSettingsButton;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraEditors.SimpleButton m_okButton;
		private DevExpress.XtraEditors.SimpleButton m_helpButton;
		private DevExpress.XtraEditors.SimpleButton m_cancelButton;
		private DevExpress.XtraEditors.CheckEdit m_checkBoxDeleteFolders;
		private DevExpress.XtraEditors.GroupControl m_versionTypeGroup;
		private DevExpress.XtraEditors.CheckEdit m_releasedBiasedCheckbox;
		/// <summary>
		/// Drawn as a radio button in RadioGroupIndex 1 with the Latest button; both raise
		/// m_targetVersionChange.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit m_currentRevisionTypeRadioButton;
		private DevExpress.XtraEditors.CheckEdit m_latestVersionTypeRadioButton;
		#endregion

		
	}
}
