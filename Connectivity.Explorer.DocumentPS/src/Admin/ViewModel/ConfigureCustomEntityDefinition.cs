/*
 * Keeps a bindable list of custom entity definitions in step with the server for an admin dialog.
 * Load must be called first, because it creates CustomEntityDefs, and the other methods use that
 * list. Add, update and delete each run their server request before changing the list, so a
 * request that throws leaves the list unchanged. The public flags record whether definitions were
 * added or removed, edited, or renamed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Document.Request.CustomEntity;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Vault.Request.Information;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    public class ConfigureCustomEntityDefinition
    {
        /// <summary>
        /// These flags are only ever set to true in this class; nothing here clears them.
        /// </summary>
        public bool DefinitionDisplayNameEdited = false;
        public bool DefinitionEdited = false;
        public bool DefinitionAddRemove = false;

        public BindingList<CustomEntitySubtype> CustomEntityDefs { get; private set; }
        
        public void Load()
        {
            GetCustomEntitySubtypes request = new GetCustomEntitySubtypes(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            // Replaces any earlier list, so handlers bound to the previous BindingList do not see
            // later changes.
            CustomEntityDefs = new BindingList<CustomEntitySubtype>(request.Result);
        }

        public void AddCustomEntityDef(
            string systemName, 
            string displayName, 
            string displayNamePlural, 
            Icon image, 
            List<Ace> acl)
        {
            AddCustomEntityDefinition request = new AddCustomEntityDefinition(
                ConnectionManager.Instance.Connection, 
                systemName, 
                displayName, 
                displayNamePlural,
                image,
                acl);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            CustomEntitySubtype def = request.Result;
            // The definition keeps a clone of the passed icon, not the caller's instance.
            def.Icon = (Icon) image.Clone();
            CustomEntityDefs.Add(def);
            DefinitionAddRemove = true;
        }

        public void UpdateCustomEntityDef(CustomEntitySubtype new_ent, CustomEntitySubtype old_ent, List<Ace> acl)
        {
            UpdateCustomEntityDefinition request = new UpdateCustomEntityDefinition(ConnectionManager.Instance.Connection, new_ent, acl);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            CustomEntitySubtype def = request.Result;

            // The old entry is removed and the server's result is appended, so an edited
            // definition moves to the end of the list.
            CustomEntityDefs.Remove(old_ent);
            
            def.Icon = (Icon)new_ent.Icon.Clone();
            CustomEntityDefs.Add(def);

            // The comparison ignores case: renaming "part" to "Part" does not set
            // DefinitionDisplayNameEdited.
            if (string.Compare(old_ent.DisplayName, def.DisplayName, true) != 0)
            {
                DefinitionDisplayNameEdited = true;
            }
            DefinitionEdited = true;
        }

        public void DeleteCustomEntityDef(CustomEntitySubtype delDef)
        {
            DeleteCustomEntityDefinition request = new DeleteCustomEntityDefinition(ConnectionManager.Instance.Connection, delDef.SubtypeId);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            // Runs only after the delete request returns without throwing.
            CustomEntityDefs.Remove(delDef);
            DefinitionAddRemove = true;
        }
    }
}
