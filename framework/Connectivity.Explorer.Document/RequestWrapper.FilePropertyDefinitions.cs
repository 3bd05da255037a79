/*
 * Changes which property definitions apply to a set of files in one document-service call and
 * hands back the changed files in this layer's File type; the add and remove lists may each be
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using File = Connectivity.Services.Document.File;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> Adds and removes property definitions on the files (files or file versions, by master); the files after the change. </summary>
        public static List<File> UpdateFilePropertyDefinitions(List<IEntity> entities, List<PropertyDefinition> propDefsToAdd, List<PropertyDefinition> propDefsToRemove)
        {
            // Each entity must be a File or a FileVersion, since any other entity fails the cast;
            // both give their master id. A null add or remove list becomes an empty id array, and
            // no extra argument is sent.
            Autodesk.Connectivity.WebServices.File[] updated = VaultUtils.Connection.WebServiceManager.DocumentService.UpdateFilePropertyDefinitions(
                entities.Select(e => e is File ? ((File)e).MasterId : ((FileVersion)e).MasterId).ToArray(),
                (propDefsToAdd ?? new List<PropertyDefinition>()).Select(p => p.Id).ToArray(),
                (propDefsToRemove ?? new List<PropertyDefinition>()).Select(p => p.Id).ToArray(), null);
            // Each server file from the reply is wrapped in a new File, in the order the service
            // returns them.
            return updated.Select(f => new File(f)).ToList();
        }
    }
}
