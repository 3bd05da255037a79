/*
 * Edits property values of explorer objects through the edit-properties provider registered for
 * the first entity's class. OnExecute reserves the entities, reads current values and lets
 * AskChanges show a grid dialog. When rows changed, it writes them to each reserved entity and
 * reports every object as updated. Once reservation has happened, the finally block releases it on
 * every exit. AskChanges keeps each row's starting text in the row's Tag, so only edited rows come
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Edits property values of the objects (all of one entity class): the class's
    /// IEditPropertiesProvider reserves the entities, a dialog shows the properties (a value
    /// the objects share, blank where they differ) and the changed ones are written to each.
    /// </summary>
    public class EditPropertiesCommand : ExplorerCommand
    {
        /// <summary>
        /// A null list becomes empty, so OnExecute finds no entities and ends without doing
        /// anything.
        /// </summary>
        private readonly IList<IExplorerObject> m_objects;
        /// <summary>
        /// When null, every definition known to the object type's property provider is shown.
        /// </summary>
        private readonly List<PropertyDefinition> m_properties;

        public EditPropertiesCommand(IList<IExplorerObject> objects, List<PropertyDefinition> specificProperties)
        {
            m_objects = objects ?? new List<IExplorerObject>();
            m_properties = specificProperties;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // An object's contained entity is preferred; otherwise the object itself is used if it
            // is an entity. Objects that are neither are dropped.
            List<IEntity> entities = m_objects.Select(o => o.ContainedObject as IEntity ?? o as IEntity).Where(e => e != null).ToList();
            if (entities.Count == 0)
                return;
            // The provider is chosen only by the first entity's class; with no provider
            // registered, the command ends.
            IEditPropertiesProvider provider = CommonApp.Instance.Services.Get<IEditPropertiesProvider, string>(entities[0].EntityClassId);
            if (provider == null)
                return;
            // The property cache is looked up by the first object's runtime type only.
            PropertyProvider propertyProvider = ExplorerApp.PropertyManager.GetProviderCache(m_objects[0].GetType());
            List<PropertyDefinition> properties = m_properties ?? (propertyProvider == null ? new List<PropertyDefinition>() : propertyProvider.Definitions.Values.ToList());

            Dictionary<IEntity, RequestStringInformation> restrictions;
            // The provider may reserve fewer entities than it was given; the restrictions it
            // reports are not used further here.
            List<IEntity> reserved = provider.ReserveEntities(entities, out restrictions);
            try
            {
                // Returning inside the try still runs the finally block, which releases the (here
                // empty) reservation list.
                if (reserved.Count == 0)
                    return;
                // Values are read for all objects, not only the reserved ones, so the dialog
                // reflects every selected object.
                PropertyProvider.PropertyRetrievalValues values = propertyProvider == null ? new PropertyProvider.PropertyRetrievalValues()
                    : propertyProvider.GetPropertyValues(new PropertyProvider.PropertyRetrievalArguments(m_objects, properties));
                // Null means the dialog was cancelled and empty means nothing was edited; both end
                // without any writes.
                Dictionary<PropertyDefinition, object> changes = AskChanges(properties, reserved, provider, values);
                if (changes == null || changes.Count == 0)
                    return;
                foreach (IEntity entity in reserved)
                {
                    List<Result> results;
                    // The same change set is written to each reserved entity, and the per-entity
                    // results are not inspected.
                    provider.UpdateEntity(entity, changes, false, string.Empty, out results);
                }
                // Every object is reported as updated, including ones the provider did not
                // reserve.
                foreach (IExplorerObject explorerObject in m_objects)
                    context.ChangeList.OnUpdate(explorerObject, true);
            }
            finally
            {
                provider.RemoveReservations(reserved);
            }
        }

        private Dictionary<PropertyDefinition, object> AskChanges(List<PropertyDefinition> properties, List<IEntity> entities,
            IEditPropertiesProvider provider, PropertyProvider.PropertyRetrievalValues values)
        {
            using (Form form = new Form { Text = "Edit Properties", Width = 480, Height = 400, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
                grid.Columns.Add("Property", "Property");
                grid.Columns.Add("Value", "Value");
                grid.Columns[0].ReadOnly = true;
                grid.Columns[0].Width = 180;
                grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                Dictionary<int, PropertyDefinition> rows = new Dictionary<int, PropertyDefinition>();
                foreach (PropertyDefinition property in properties)
                {
                    // Values are compared as text, and null becomes "". Two objects holding "A"
                    // and "B" show a blank cell, while two holding "A" show "A".
                    List<string> shown = m_objects.Select(o => Convert.ToString(values.GetValue(o, property.SystemName))).Distinct().ToList();
                    int row = grid.Rows.Add(property.DisplayName, shown.Count == 1 ? shown[0] : string.Empty);
                    // A value is editable only when the provider allows the property for every
                    // reserved entity.
                    grid.Rows[row].Cells[1].ReadOnly = !entities.All(e => provider.IsPropertyEditableForEntity(e, property));
                    // The starting text is kept so the comparison after OK can tell edited rows
                    // from untouched ones.
                    grid.Rows[row].Tag = grid.Rows[row].Cells[1].Value;
                    rows[row] = property;
                }
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(grid);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                // Commits a cell still being edited, so its typed value is read below.
                grid.EndEdit();
                Dictionary<PropertyDefinition, object> changes = new Dictionary<PropertyDefinition, object>();
                foreach (KeyValuePair<int, PropertyDefinition> row in rows)
                {
                    object value = grid.Rows[row.Key].Cells[1].Value;
                    // Because the comparison is on text, a blank row left blank is no change, but
                    // typing into it sets that value on every reserved entity.
                    if (!Equals(Convert.ToString(value), Convert.ToString(grid.Rows[row.Key].Tag)))
                        changes[row.Value] = value;
                }
                return changes;
            }
        }
    }
}
