/*
 * Pushes vault property values into a file's content and checks the file in again. Execute matches
 * a content source to the file extension and gathers the writable mappings. It merges the vault's
 * current values with the given ones, then checks the latest version out into a fresh temporary
 * folder. Write edits that local copy, and Execute then either checks it in or undoes the
 * checkout. Write picks a writer for the whole file and reports each attempted property in
 * UpdatePropertiesResults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Common.ManagedUtils.PropertyUtil;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using WS = Autodesk.Connectivity.WebServices;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// Writes the vault's property values into a file and checks it in as a new version (with
    /// <see cref="CheckInComment"/>). The properties written are the file properties that the
    /// definitions given (all, when none is given) map to, for writing, in the file's content
    /// source (the one named after its extension), where the vault's value (the one given) is set
    /// and differs from the file's. An Inventor document's property sets are written through the
    /// property-set wrapper, a drawing's properties through the drawing engine; a property of
    /// another file is reported as not written. With nothing written no new version is made.
    /// </summary>
    public class UpdateFileProperties : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.File m_file;
        private readonly Dictionary<PropertyDefinition, object> m_properties;
        /// <summary>
        /// Used only by the check-in call, which receives it unchanged.
        /// </summary>
        private readonly bool m_breakLink;

        public UpdateFileProperties(Connection connection, global::Connectivity.Services.Document.File file, Dictionary<PropertyDefinition, object> properties, bool breakLink)
        {
            m_connection = connection;
            m_file = file;
            m_properties = properties;
            m_breakLink = breakLink;
        }

        /// <summary>
        /// Passed to both the checkout call and the check-in call.
        /// </summary>
        public string CheckInComment { get; set; }

        public UpdatePropertiesResults Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            var services = m_connection.WebServiceManager;
            FileVersion tip = m_file.FileVersion;
            // The extension is matched without its dot and ignoring case against each source's
            // system name, so "a.IPT" looks for a source named "ipt". With no match, source stays
            // null and the query below yields no mappings.
            WS.CtntSrc source = (services.AdminService.GetServerConfiguration().CtntSrcArray ?? new WS.CtntSrc[0])
                .FirstOrDefault(s => string.Equals(s.SysName, Path.GetExtension(m_file.Name).TrimStart('.'), StringComparison.OrdinalIgnoreCase));
            // Yields one entry for each pair of definition and content-source property whose
            // FILE-class mapping targets the matched source in the Write or ReadAndWrite
            // direction. With an empty dictionary, every file definition is considered.
            // CtntSrcPropDefArray and MapDirectionArray are read by the same index, so they are
            // treated as parallel.
            var mapped = (from info in services.PropertyService.GetPropertyDefinitionInfosByEntityClassId("FILE", null)
                          where source != null && (m_properties.Count == 0 || m_properties.Keys.Any(p => p.Id == info.PropDef.Id))
                          from cfg in (info.EntClassCtntSrcPropCfgArray ?? new WS.EntClassCtntSrcPropCfg[0]).Where(c => c.EntClassId == "FILE")
                          from i in Enumerable.Range(0, cfg.CtntSrcPropDefArray.Length)
                          where cfg.CtntSrcPropDefArray[i].CtntSrcId == source.Id
                              && (cfg.MapDirectionArray[i] == WS.MappingDirection.Write || cfg.MapDirectionArray[i] == WS.MappingDirection.ReadAndWrite)
                          select Tuple.Create(info.PropDef, cfg.CtntSrcPropDefArray[i])).ToList();
            // Reads the latest version's current values for the mapped definitions, keyed by
            // definition id. The given values then overwrite them, so a caller's value takes
            // precedence over the vault's.
            Dictionary<long, object> values = services.DocumentService.GetProperties(new[] { tip.VersionId }, mapped.Select(m => m.Item1.Id).ToArray())
                .ToDictionary(p => p.PropDefId, p => p.Val);
            foreach (KeyValuePair<PropertyDefinition, object> given in m_properties)
                values[given.Key.Id] = given.Value;
            // Mappings with no value, or with a null value, are dropped because there is nothing
            // to write for them.
            mapped.RemoveAll(m => !values.ContainsKey(m.Item1.Id) || values[m.Item1.Id] == null);
            // Returning here means no checkout, no temporary folder and no new version;
            // UpdatedFileVersion is null.
            if (mapped.Count == 0)
            {
                Result = new UpdatePropertiesResults(new List<UpdatePropertiesResults.PropertyResult>(), null);
                return;
            }
            // A random subfolder keeps the local copy apart, and the file keeps its own name there
            // so that its extension still decides the writer.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string local = Path.Combine(folder, m_file.Name);
            // The file is checked out from its first parent folder into the temporary path.
            global::Connectivity.Services.Document.File checkedOut = DocServices.Instance.CheckoutLatestFileVersion(
                m_file.ParentFolders[0], m_file, Environment.MachineName, local, CheckInComment, local, null).File;
            List<UpdatePropertiesResults.PropertyResult> updates = Write(local, mapped, values);
            // The file is checked in only if at least one property was written, and the latest
            // version's child dependencies are passed along with it.
            FileVersion updated = updates.Any(u => u.Success) ? DocServices.Instance.CheckinFileWithDependencies(checkedOut, CheckInComment, false, local,
                tip.GetChildDependencies(global::Connectivity.Services.Document.File.Attributes.All).ToArray(), null, null, false, true, m_breakLink) : null;
            // When nothing was written, the checkout is undone so the file is not left checked
            // out.
            if (updated == null)
                DocServices.Instance.UndoCheckout(checkedOut, null);
            Directory.Delete(folder, true);
            Result = new UpdatePropertiesResults(updates, updated);
        }

        /// <summary> Writes each mapped property whose value differs from the file's; the outcome of each written or refused one. </summary>
        private List<UpdatePropertiesResults.PropertyResult> Write(string local, List<Tuple<WS.PropDef, WS.CtntSrcPropDef>> mapped, Dictionary<long, object> values)
        {
            // The file counts as an Inventor document exactly when the wrapper opens it. A .dwg
            // goes to the drawing engine only when that open failed.
            FBPWrapper.PropertyMgr inventor = new FBPWrapper.PropertyMgr();
            bool isInventor = inventor.OpenFile(local, true) == FBPWrapper.OpenFileResult.OpenFileResult_Successful;
            bool isDrawing = !isInventor && string.Equals(Path.GetExtension(local), ".dwg", StringComparison.OrdinalIgnoreCase);
            // Lists the file's present properties so that values already in place can be skipped.
            // For a file of neither kind the list is empty, so every property is tried and
            // reported as not written.
            FilePropertyData[] current = isInventor ? inventor.GetPropertySetIds().SelectMany(set => inventor.GetFilePropertiesFromPropertySet(set)).ToArray()
                : isDrawing ? DBXEngineWrapper.FilePropertyManager.GetFileProperties(local, null) : new FilePropertyData[0];
            List<UpdatePropertiesResults.PropertyResult> updates = new List<UpdatePropertiesResults.PropertyResult>();
            foreach (Tuple<WS.PropDef, WS.CtntSrcPropDef> property in mapped)
            {
                // The moniker is split at '!' into the set id and the property id; for example,
                // "S!5" gives set "S" and id "5". A moniker without '!' makes moniker[1] throw
                // IndexOutOfRangeException.
                string[] moniker = property.Item2.Moniker.Split('!');
                // Enum.Parse needs the vault type's name to match a DataTypeEnum name, otherwise
                // it throws ArgumentException.
                FilePropertyData data = new FilePropertyData(moniker[0], moniker[1], property.Item2.DispName,
                    (DataTypeEnum)Enum.Parse(typeof(DataTypeEnum), property.Item2.Typ.ToString()), values[property.Item1.Id]);
                // Two properties are equal when they have the same set id (ignoring case), the
                // same property id and the same invariant-culture text. So 1.5 and "1.5" match,
                // and such a property is skipped without a result.
                if (current.Any(c => string.Equals(c.m_PropertySetID, data.m_PropertySetID, StringComparison.OrdinalIgnoreCase) && c.m_PropertyID == data.m_PropertyID
                    && Convert.ToString(c.m_PropertyValue, CultureInfo.InvariantCulture) == Convert.ToString(data.m_PropertyValue, CultureInfo.InvariantCulture)))
                    continue;
                // The drawing engine reports a status for each property; only UpdateFailed counts
                // as not written.
                bool written = isInventor ? inventor.WriteBack(data, false)
                    : isDrawing && DBXEngineWrapper.FilePropertyManager.UpdateFileProperties(local, new[] { data }, null)[0].GetStatus() != DBXEngineWrapper.PropertyUpdateStatus.UpdateFailed;
                updates.Add(new UpdatePropertiesResults.PropertyResult(written, string.Format(written ? "{0}: written into {1}" : "{0}: cannot be written into {1}",
                    property.Item1.DispName, m_file.Name)));
            }
            // Closed whether or not the file was opened.
            inventor.Close();
            return updates;
        }

        /// <summary> The outcome of each property, and the new version when one was checked in. </summary>
        public class UpdatePropertiesResults
        {
            public UpdatePropertiesResults(List<PropertyResult> updates, FileVersion updatedFileVersion)
            {
                Updates = updates;
                UpdatedFileVersion = updatedFileVersion;
            }

            public List<PropertyResult> Updates { get; private set; }

            public FileVersion UpdatedFileVersion { get; private set; }

            public class PropertyResult
            {
                public PropertyResult(bool success, string info)
                {
                    Success = success;
                    Info = info;
                }

                public bool Success { get; private set; }

                public string Info { get; private set; }
            }
        }
    }
}
