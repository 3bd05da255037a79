/*
 * Maintains revision definitions through the server's revision service and works out next revision
 * labels locally. Each add or update call sends a scheme or format and converts the server's reply
 * back, so callers receive server-assigned ids. Next numbers split the entity's current revision
 * label by the scheme's delimiter and advance one part per level through the formats' value
 * sequences. Property-cache clears and the category lookup by id are plain requests over the same
 * connection.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Requests.Revisions;
using Connectivity.Request.Runtime;
using static Connectivity.Request.Foundation.Shared.PropertyUtils;
using FileVersion = Connectivity.Services.Document.FileVersion;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;

namespace Connectivity.Explorer.Foundation
{
    /// <summary> The revision schemes and their formats (read, added, changed, deleted), next revision numbers, and property-cache clears. </summary>
    public static partial class FoundationRequestWrapper
    {
        public static RevisionInfo GetAllRevisionInfo()
        {
            // Each call runs a fresh request, so callers computing several labels read it once and
            // pass it along.
            GetAllRevisionInfo request = new GetAllRevisionInfo(Connection);
            request.Execute(new RequestContext());
            return request.Result;
        }

        public static SchemeFormat AddSchemeFormat(SchemeFormat schemeFormat)
        {
            // The server assigns the id, and the returned format carries it.
            return ToSchemeFormat(Connection.WebServiceManager.RevisionService.AddRevisionSequence(schemeFormat.Name, schemeFormat.SequenceValues.ToArray(), schemeFormat.StartValueIndex));
        }

        public static SchemeFormat UpdateSchemeFormat(SchemeFormat schemeFormat)
        {
            return ToSchemeFormat(Connection.WebServiceManager.RevisionService.UpdateRevisionSequence(schemeFormat.ID, schemeFormat.Name, schemeFormat.SequenceValues.ToArray(), schemeFormat.StartValueIndex));
        }

        public static void DeleteSchemeFormats(List<SchemeFormat> schemeFormats)
        {
            // All ids go in one call; an empty list sends an empty array.
            Connection.WebServiceManager.RevisionService.DeleteRevisionSequences(schemeFormats.Select(f => f.ID).ToArray());
        }

        public static RevisionScheme AddRevisionScheme(RevisionScheme revisionScheme)
        {
            // The scheme's own ID is not sent; its formats are referenced by their IDs.
            return ToRevisionScheme(Connection.WebServiceManager.RevisionService.AddRevisionDefinition(revisionScheme.Name, revisionScheme.Description, revisionScheme.Delimiter,
                revisionScheme.PrimarySchmFormatID, revisionScheme.SecondarySchmFormatID, revisionScheme.TertiarySchmFormatID));
        }

        public static RevisionScheme UpdateRevisionScheme(RevisionScheme revisionScheme)
        {
            return ToRevisionScheme(Connection.WebServiceManager.RevisionService.UpdateRevisionDefinition(revisionScheme.ID, revisionScheme.Name, revisionScheme.Description, revisionScheme.Delimiter,
                revisionScheme.PrimarySchmFormatID, revisionScheme.SecondarySchmFormatID, revisionScheme.TertiarySchmFormatID));
        }

        public static void DeleteRevisionScheme(RevisionScheme revisionScheme)
        {
            Connection.WebServiceManager.RevisionService.DeleteRevisionDefinition(revisionScheme.ID);
        }

        /// <summary> Adds the format, then the scheme with the new format as its primary one; the result holds both. </summary>
        public static RevisionInfo ImportRevisionDefinition(RevisionScheme revisionScheme, SchemeFormat schemeFormat)
        {
            // The format must exist first because the scheme needs its new id, which overwrites
            // the caller's scheme's primary format id. If adding the scheme throws, the new format
            // stays on the server.
            SchemeFormat format = AddSchemeFormat(schemeFormat);
            revisionScheme.PrimarySchmFormatID = format.ID;
            RevisionInfo result = new RevisionInfo();
            result.SchemeFormats.Add(format);
            result.RevisionSchemes.Add(AddRevisionScheme(revisionScheme));
            return result;
        }

        public static void ClearPropertyCache()
        {
            // An empty entity list together with ENTIRE_CACHE clears everything.
            new ClearPropertyCache(Connection, new List<IEntity>(), EClearType.ENTIRE_CACHE).Execute(new RequestContext());
        }

        public static void ClearPropertyCacheByEntity(IEnumerable<IEntity> entities, EClearType clearType)
        {
            new ClearPropertyCache(Connection, entities.ToList(), clearType).Execute(new RequestContext());
        }

        /// <summary> The category with the id (of any entity class); null when there is none. </summary>
        public static EntityCategory GetCategoryFromId(long categoryId)
        {
            // This reads the categories of every class on each call.
            return GetAvailableCategories(null).FirstOrDefault(c => c.ID == categoryId);
        }

        /// <summary> For each entity, its next primary, secondary and tertiary revision numbers under the scheme at the same position. </summary>
        public static List<List<string>> GetEntityNextRevisionNumbers(List<IEntity> entities, List<RevisionScheme> revisionSchemes)
        {
            RevisionInfo info = GetAllRevisionInfo();
            List<List<string>> result = new List<List<string>>();
            for (int i = 0; i < entities.Count; i++)
            {
                // When there are fewer schemes than entities, the rest use the last scheme; for
                // example, with 3 entities and 2 schemes, entity 2 uses scheme 1. With no schemes
                // at all, each entity gets its current label three times.
                RevisionScheme scheme = i < revisionSchemes.Count ? revisionSchemes[i] : revisionSchemes.LastOrDefault();
                result.Add(NextRevisionNumbers(CurrentRevision(entities[i]), scheme, info));
            }
            return result;
        }

        /// <summary> As GetEntityNextRevisionNumbers, each entity under the revision scheme it has now. </summary>
        public static List<List<string>> GetEntityNextRevisionNumbersOfCurrentDefinitions(List<IEntity> entities)
        {
            RevisionInfo info = GetAllRevisionInfo();
            return entities.Select(e =>
            {
                FileVersion version = e as FileVersion;
                // Entities that are not file versions, and files whose scheme id is unknown, get
                // no scheme and so repeat their current label.
                RevisionScheme scheme = version == null ? null : info.RevisionSchemes.FirstOrDefault(r => r.ID == version.RevisionInfo.RevSchemaId);
                return NextRevisionNumbers(CurrentRevision(e), scheme, info);
            }).ToList();
        }

        private static string CurrentRevision(IEntity entity)
        {
            FileVersion version = entity as FileVersion;
            // Non-file entities and a null label both count as no revision yet.
            return version == null ? string.Empty : version.RevisionInfo.RevisionLabel ?? string.Empty;
        }

        /// <summary>
        /// The next revision numbers after the current one: its first part moved on in the primary
        /// format, its second part in the secondary format, its third part in the tertiary format
        /// (a format that is not set repeats the one before). An empty current revision starts at
        /// each format's start value.
        /// </summary>
        private static List<string> NextRevisionNumbers(string current, RevisionScheme scheme, RevisionInfo info)
        {
            if (scheme == null || scheme == RevisionScheme.NullRevisionScheme)
                return new List<string> { current, current, current };
            // An empty delimiter falls back to ".", which is used both to split and to join.
            string delimiter = string.IsNullOrEmpty(scheme.Delimiter) ? "." : scheme.Delimiter;
            string[] parts = string.IsNullOrEmpty(current) ? new string[0] : current.Split(new[] { delimiter }, System.StringSplitOptions.None);
            // An id that matches no format yields null here; the fallback below covers this.
            SchemeFormat[] formats = new[] { scheme.PrimarySchmFormatID, scheme.SecondarySchmFormatID, scheme.TertiarySchmFormatID }
                .Select(id => info.SchemeFormats.FirstOrDefault(f => f.ID == id)).ToArray();
            List<string> result = new List<string>();
            for (int level = 0; level < 3; level++)
            {
                List<string> number = new List<string>();
                for (int part = 0; part <= level; part++)
                {
                    // An unset format borrows the nearest set one before it; for example, with no
                    // secondary format, part 1 advances in the primary format.
                    SchemeFormat format = formats[part] ?? formats.Take(part + 1).LastOrDefault(f => f != null);
                    string value = part < parts.Length ? parts[part] : null;
                    // Earlier parts keep their value, or take their format's start when missing,
                    // and only the last part advances. For example, "B.3" with values A–Z, 1–9 and
                    // a tertiary format whose values are 1, 2 gives "C", "B.4" and "B.3.1".
                    number.Add(part == level ? Next(format, value) : (value ?? Start(format)));
                }
                // Parts that resolved to null are dropped, so a level can come out shorter, or
                // empty if every part is null.
                result.Add(string.Join(delimiter, number.Where(n => n != null)));
            }
            return result;
        }

        private static string Start(SchemeFormat format)
        {
            if (format == null || format.SequenceValues == null || format.SequenceValues.Count == 0)
                return null;
            // The start index is clamped into range: -1 reads value 0, and 10 with four values
            // reads value 3.
            return format.SequenceValues[System.Math.Min(System.Math.Max(format.StartValueIndex, 0), format.SequenceValues.Count - 1)];
        }

        private static string Next(SchemeFormat format, string value)
        {
            // With no format, or no current value, this gives the start value, and falls back to
            // the value itself when there is no start.
            if (format == null || format.SequenceValues == null || value == null)
                return Start(format) ?? value;
            int index = format.SequenceValues.IndexOf(value);
            // A value not in the sequence restarts at the start value, and the last value stays
            // last; for example, with A, B, C the value C stays C.
            return index < 0 ? Start(format) : format.SequenceValues[System.Math.Min(index + 1, format.SequenceValues.Count - 1)];
        }

        private static SchemeFormat ToSchemeFormat(RevSeq seq)
        {
            // A null value array becomes an empty list.
            return new SchemeFormat(seq.Name, (seq.RevValArray ?? new string[0]).ToList(), seq.StartIndex) { ID = seq.Id, IsSystem = seq.IsSys };
        }

        private static RevisionScheme ToRevisionScheme(RevDef def)
        {
            return new RevisionScheme(def.Name, def.Descr, def.Delim, def.PrimarySeqId, def.SecondarySeqId, def.TertiarySeqId, null) { ID = def.Id, IsDefault = def.IsDflt };
        }
    }
}
