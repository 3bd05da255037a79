/*
 * Two hand-written XML formats and a pair of general XmlSerializer helpers. SerializePortal and
 * SerializeMapping write one child element per non-null string field with formatting disabled. The
 * matching Deserialize methods read the same element names back, giving null for any child that is
 * absent. Search conditions become Condition elements with PropertyKey, Type (the enum name) and
 * optional Value attributes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Portal
{
    /// <summary>
    /// Turns the portal and mapping definitions, and the id lists of jobs, into the text kept in entity
    /// attributes and job parameters, and back. Definitions are XML elements with one child per field;
    /// a mapping's search criteria are "Condition" elements (property key, comparison, value).
    /// </summary>
    public static class SerializationUtils
    {
        public static string SerializePortal(EAPortalDef portal)
        {
            // DisableFormatting writes the element on one line without indentation, so the stored
            // text holds no extra whitespace.
            return new XElement("Portal",
                Field("SharedPermanentId", portal.SharedPermanentId),
                Field("Enabled", portal.Enabled),
                Field("ManualOpsEnabled", portal.ManualOpsEnabled),
                Field("IncludeDesignDocs", portal.IncludeDesignDocs),
                Field("ReleaseBiased", portal.ReleaseBiased)).ToString(SaveOptions.DisableFormatting);
        }

        public static EAPortalDef DeserializePortal(string text)
        {
            XElement e = XElement.Parse(text);
            return new EAPortalDef
            {
                SharedPermanentId = Value(e, "SharedPermanentId"),
                Enabled = Value(e, "Enabled"),
                ManualOpsEnabled = Value(e, "ManualOpsEnabled"),
                IncludeDesignDocs = Value(e, "IncludeDesignDocs"),
                ReleaseBiased = Value(e, "ReleaseBiased")
            };
        }

        public static string SerializeMapping(EAMapDef mapping)
        {
            return new XElement("Mapping",
                Field("Description", mapping.Description),
                Field("ApplySubfolders", mapping.ApplySubfolders),
                Field("SyncHiddenFiles", mapping.SyncHiddenFiles),
                Field("Action", mapping.Action),
                Field("SyncMode", mapping.SyncMode),
                Field("DailyTime", mapping.DailyTime),
                Field("PeriodLength", mapping.PeriodLength),
                new XElement("SearchCriteria", (mapping.SearchCriteria ?? new SearchCondition[0]).Select(c =>
                    new XElement("Condition",
                        new XAttribute("PropertyKey", c.PropertyKey),
                        new XAttribute("Type", c.Type.ToString()),
                        c.Value == null ? null : new XAttribute("Value", c.Value)))),
                Field("JobId", mapping.JobId)).ToString(SaveOptions.DisableFormatting);
        }

        public static EAMapDef DeserializeMapping(string text)
        {
            XElement e = XElement.Parse(text);
            // If there is no SearchCriteria element, the criteria come back as an empty array.
            XElement criteria = e.Element("SearchCriteria");
            return new EAMapDef
            {
                Description = Value(e, "Description"),
                ApplySubfolders = Value(e, "ApplySubfolders"),
                SyncHiddenFiles = Value(e, "SyncHiddenFiles"),
                Action = Value(e, "Action"),
                SyncMode = Value(e, "SyncMode"),
                DailyTime = Value(e, "DailyTime"),
                PeriodLength = Value(e, "PeriodLength"),
                SearchCriteria = criteria == null ? new SearchCondition[0] : criteria.Elements("Condition").Select(c =>
                    new SearchCondition((string)c.Attribute("PropertyKey"),
                        (SearchType)Enum.Parse(typeof(SearchType), (string)c.Attribute("Type")),
                        (string)c.Attribute("Value"))).ToArray(),
                JobId = Value(e, "JobId")
            };
        }

        public static string SerializeToString(object value)
        {
            using (StringWriter writer = new StringWriter())
            {
                // The serializer uses the runtime type, so value must not be null, and reading it
                // back needs that same type passed to DeserializeFromString.
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static object DeserializeFromString(string text, Type type)
        {
            using (StringReader reader = new StringReader(text))
            {
                // The text's root element must match what XmlSerializer expects for the given
                // type, or Deserialize throws InvalidOperationException.
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        /// <summary> A null value leaves the field out, so it reads back as null. </summary>
        private static XElement Field(string name, string value)
        {
            // This works because XElement ignores null content, so a null field adds no child
            // element at all.
            return value == null ? null : new XElement(name, value);
        }

        private static string Value(XElement e, string name)
        {
            // Casting a missing element to string gives null, while an empty element gives an
            // empty string.
            return (string)e.Element(name);
        }
    }
}
