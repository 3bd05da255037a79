using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Library;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Request.Vault;
using DevExpress.XtraGrid.Views.Grid;
using Library = Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.Explorer.DocumentPS
{
    using IExplorerControl = Connectivity.Explorer.Framework.IExplorerControl;

    public partial class CustomEntityLinkGridControl : TabPageControl, IExplorerControl, ICustomEntityCloakedControl
    {
        private GridDriver m_gridDriver;
        private CustomEntityExplorerObject m_currentCustomEntity;
        private PopupMessageBarThemed m_popupMessageBar;
        private ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();
        private bool m_showMenu = false;
        private string m_error303Message = string.Empty;

        /// <summary>
        /// Grid state for the link grid.  The entity type column uses a custom sort and the
        ///  grid is grouped by entity type.
        /// </summary>
        /// <seealso cref="AdvancedAnySearchGridState"/>
        public class CustomObjectContentViewGridState : AdvancedAnySearchGridState
        {
            public CustomObjectContentViewGridState()
            {
                GridState.ColumnMetaData columnMetaData = new GridState.ColumnMetaData();
                // EntityType is sorted through the custom sort path, not by its raw value.
                columnMetaData.IsSortCustom = true;
                ColumnSetupInfo.Add("EntityType", columnMetaData);
            }

            // Groups by Object Type by default
            public override void Reset()
            {
                base.Reset();
                AutoColumnResize = true;
                // Added after base.Reset() so that a reset always ends grouped by EntityType.
                Groupings.Add("EntityType", true);
            }
        } // class: CustomObjectContentViewGridState

        public CustomEntityLinkGridControl()
        {
            InitializeComponent();

            m_popupMessageBar = new PopupMessageBarThemed(this);
            m_popupMessageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.LogoSmall);
            m_popupMessageBar.Click += new EventHandler(m_popupMessageBar_Click);
            m_popupMessageBar.ResizeParent = false; // set explicitly since the docs don't mark this as a virtual field that is false by default
            // Stays hidden until a 303 error shows it.
            m_popupMessageBar.Hide();

            m_gridDriver = new GridDriver(m_gridControl, "AnyObjectType");
            m_gridDriver.Customizer.PinStyle = EPinStyle.Pinned;
            // The grid shares m_selectionSet, so SelectionSet and SelectionProvider both return
            // this same container.
            m_gridDriver.SelectionSet = m_selectionSet;
            // Double-clicking a row does not run the default command.
            m_gridDriver.ExecuteDefaultCommandOnDblClk = false;
            m_gridDriver.UpdateDockedPropertiesGrid = true;

            m_gridDriver.SetLinkColumn("EntityIcon");

            m_gridControl.DragDrop += gridControl_DragDrop;
            m_gridControl.DragOver += gridControl_DragOver;
            
            ExplorerApp.Application.DataChange += OnDataChange;

            // Applied once now, then again on every theme change. The modern grid UI is used only
            // with the default theme.
            SetTheme(this, null);
            WinFormsTheme.Instance.OnApplyTheme += SetTheme;
            Disposed += (s, e) => { ExplorerApp.Application.DataChange -= OnDataChange; WinFormsTheme.Instance.OnApplyTheme -= SetTheme; };
        }

        private void SetTheme(object sender, EventArgs e)
        {
            m_gridDriver.UseModernUI = WinFormsTheme.Instance.IsDefault;
            WinFormsTheme.Instance.ApplyTheme(this.m_gridControl);
        }

        #region Drag and Drop
        private void gridControl_DragDrop(object sender, DragEventArgs args)
        {
            m_currentCustomEntity.DropHandler.OnDrop(args.Data, args.Effect, null, ref m_showMenu);
        }

        private void gridControl_DragOver(object sender, DragEventArgs args)
        {
            // KeyState bit 0x02 is the right mouse button. It is recorded on every drag-over,
            // before the handler check, so the drop gets the button state of the latest drag-over
            // through the ref argument.
            m_showMenu = (args.KeyState & 0x02) == 0x02;
            if (m_currentCustomEntity.DropHandler == null)
            {
                args.Effect = DragDropEffects.None;
                return;
            }

            DragDropEffects dragDropAction = DragDropEffects.None;
            args.Effect = m_currentCustomEntity.DropHandler.CanDrop(args.Data, out dragDropAction);
        }
        #endregion

        private void m_popupMessageBar_Click(object sender, EventArgs e)
        {
            // The dialog appears only after a 303 error has stored a message. Before that,
            // clicking the bar does nothing.
            if (!string.IsNullOrEmpty(m_error303Message))
            {
                Library.ShowError(m_error303Message, ExplorerApp.Application.Title);
            }
        }

        #region IExplorerControl
        public override string Label
        {
            get
            {
                return Resource.CustomEntityPreviewTabContents;
            }
        }

        public Control Control
        {
            get
            {
                return this as Control;
            }
        }

        // This call is made when the parent TabContents of this control is made visible (both at creation and when showing an existing TabContents)
        public void Activate(IExplorerObject activatedObject)
        {
            // populate the control according to the specified custom view recipe and instance.
            if (activatedObject is CustomEntityExplorerObject customEntityExplorerObject)
            {
                // Any other object type keeps the previous entity, which is null after Deactivate.
                m_currentCustomEntity = customEntityExplorerObject;
                Populate(m_currentCustomEntity);
            }
            // Register the CustomEntity that is associated with this link grid.
            m_gridDriver.EnableDragDrop(m_currentCustomEntity, null);
        }

        public void Deactivate()
        {
            // Clears rows and selection. The next Activate must supply a custom entity before
            // Populate or drag and drop can use it.
            m_gridDriver.ClearObjects();
            m_gridDriver.SelectionSet.Clear();
            m_currentCustomEntity = null;
        }

        // This call is made by external objects to get the current selection state
        //  of this object (probably the PropertiesPanel)
        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                if (m_gridDriver != null)
                    return m_gridDriver.SelectionSet;

                return null;
            }
        }

        public ISelectionProvider SelectionProvider
        {
            get
            {
                if (m_gridDriver != null)
                    return m_gridDriver.SelectionSet as ISelectionProvider;

                return null;
            }
        }

        // External callers use this to set the selected object
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
        }

        // External callers use this to get the customizer for the control
        public ICustomizer Customizer
        {
            get
            {
                if (m_gridDriver != null)
                    return m_gridDriver.Customizer;

                return null;
            }
        }

        // External callers use this to get the command providers for the control
        public CommandProviderSet CommandProviders
        {
            get
            {
                if (m_gridDriver != null)
                    return m_gridDriver.DefaultProviderSet;

                return null;
            }
        }

        #endregion

        #region PopulateGrid
        /// <summary>
        /// Populates the grid with the entities linked to the custom entity.
        /// </summary>
        /// <param name="customEntityExplorerObject"></param>
        /// <summary> A command changed data the views show: the tab loads its object's links again while it shows one. </summary>
        private void OnDataChange(object sender, DataChangeEventArgs e)
        {
            if (m_currentCustomEntity != null)
                Populate(m_currentCustomEntity);
        }

        private void Populate(CustomEntityExplorerObject customEntityExplorerObject)
        {
            // Hide the popup message bar in any case, Populate() will set it to visible if there's a warning message.
            if (m_popupMessageBar != null && m_popupMessageBar.Visible)
            {
                m_popupMessageBar.Hide();
            }

            // A null entity leaves the grid as it was, with only the message bar hidden.
            if (customEntityExplorerObject == null) return;

            try
            {
                var objects = new List<IExplorerObject>();
                EntityToExplorerObjectService entityPathConvert = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
                // Without the conversion service, the grid is still set up, but with no rows.
                if (entityPathConvert != null)
                {
                    var allEntities = ConnectionManager.Instance.Connection.ConfigurationManager.GetEntityClasses().ToList();
                    var supportedTypes = new HashSet<string>();
                    foreach (var type in allEntities)
                    {
                        if (type.SupportsLinks)
                        {
                            // ITEM and CO classes are left out while ItemCOUIEnablementCache
                            // reports them disabled, so the links request never asks for them. The
                            // filter tests Id, but the set holds ServerId.
                            if (type.Id == "ITEM" && !ItemCOUIEnablementCache.Instance.ItemEnabled)
                            {
                                continue;
                            }
                            if (type.Id == "CO" && !ItemCOUIEnablementCache.Instance.COEnabled)
                            {
                                continue;
                            }
                            supportedTypes.Add(type.ServerId);
                        }
                    }

                    // Get the custom entity links
                    var entities = RequestWrapper.GetCustomEntityLinksRequestWrapper(
                        customEntityExplorerObject.CustomEntity, 
                        new List<string>(supportedTypes));

                    if (entities != null)
                    {
                        foreach (Request.Foundation.Currency.IEntity entity in entities)
                        {
                            IExplorerObject child = entityPathConvert.GetExplorerObject(entity);
                            // Linked entities that have no explorer object are dropped without
                            // notice.
                            if (child != null)
                            {
                                objects.Add(child);
                            }
                        }
                    }
                }

                // Points the grid at the nested state type, so EntityType gets its custom sort and
                // grouping.
                MultiPropertyProvider propList = new AnyObjectType(true).MultiPropertyProvider;
                propList.GridStateType = typeof(CustomObjectContentViewGridState);

                // Setup Grid Default Context
                var objectType = m_currentCustomEntity.CustomEntity.EntityClassId;
                // This uses the entity class of the current custom entity. Populate is only called
                // with m_currentCustomEntity, so this is the same object as the parameter.
                m_gridDriver.SetContext(propList, objectType, true);
                m_gridDriver.AddObjects(objects);
                m_gridDriver.Apply();
            }
            catch (Exception ex)
            {
                // Error code 303 goes to the message bar instead of a dialog. Its text is kept so
                // that clicking the bar can show it in full.
                if (ExceptionParser.GetErrorCode(ex) == "303")
                {
                    m_error303Message = ExceptionParser.GetMessage(ex);

                    m_popupMessageBar.Message = m_error303Message;

                    m_popupMessageBar.Show();
                }
                else
                {
                    // All other errors are shown in a dialog, and the grid keeps whatever it held
                    // before.
                    Library.ShowError(ex, null);
                }
            }
        }
        
        #endregion

        /// <summary>
        /// This grid never reports cloaked entities.
        /// </summary>
        public bool HasCloakedEntities => false;
    }
}
