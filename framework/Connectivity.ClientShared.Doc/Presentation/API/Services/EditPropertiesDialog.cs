using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.ClientShared.Doc.Presentation.API.ViewModel.PropertyModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.ClientShared.Doc.Presentation.API.Services
{
    /// <summary> Runs an edit of the entities' properties. </summary>
    public static class EditPropertiesDialog
    {
        /// <summary>
        /// With <see cref="EditProperties.SyncOnly"/>, writes each file's vault values of the
        /// user-defined properties into the file and checks it in with the model's comment; the
        /// new versions go to <see cref="EditProperties.UpdatedEntities"/>, and the properties not
        /// written are shown. Editing the values (the dialog itself) is not part of this build.
        /// </summary>
        public static void Run(EditProperties model)
        {
            if (!model.SyncOnly)
                throw new NotSupportedException("Only synchronizing properties is part of this build.");
            Connection connection = ExplorerApp.Application.GetVdfConnection();
            RequestContext context = new RequestContext();
            GetPropertyDefinitions definitions = new GetPropertyDefinitions(connection, "FILE") { FilterByUserDefinedOnly = true };
            definitions.Execute(context);
            List<string> refused = new List<string>();
            foreach (FileVersion version in model.Entities.Select(e => e is File ? ((File)e).FileVersion : e as FileVersion).Where(v => v != null))
            {
                GetPropertyValues values = new GetPropertyValues(connection, new List<IEntity> { version }, definitions.Result.Values.ToList());
                values.Execute(context);
                Dictionary<PropertyDefinition, object> properties = new Dictionary<PropertyDefinition, object>();
                foreach (KeyValuePair<PropertyDefinition, PropertyValue> value in values.Result.GetValues(version))
                    properties[value.Key] = value.Value.Value;
                UpdateFileProperties update = new UpdateFileProperties(connection, version.File, properties, false) { CheckInComment = model.CheckInComment };
                update.Execute(context);
                if (update.Result.UpdatedFileVersion != null)
                    model.UpdatedEntities.Add(update.Result.UpdatedFileVersion);
                refused.AddRange(update.Result.Updates.Where(u => !u.Success).Select(u => u.Info));
            }
            if (refused.Count > 0)
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(string.Join(Environment.NewLine, refused));
        }
    }
}
