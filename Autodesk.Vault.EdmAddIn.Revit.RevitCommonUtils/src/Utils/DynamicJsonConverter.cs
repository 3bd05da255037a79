/*
 * Turns JSON objects read by JavaScriptSerializer into dynamic objects whose members are looked up
 * by name from the parsed dictionary. Nested values are wrapped only when a member is read, and
 * serializing is not supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web.Script.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Utils
{
    /// <summary>
    /// Lets the JSON serializer hand back objects whose members are read as dynamic properties:
    /// JSON objects become dynamic objects, arrays lists of them, other values stay as they are.
    /// </summary>
    public sealed class DynamicJsonConverter : JavaScriptConverter
    {
        public override IEnumerable<Type> SupportedTypes
        {
            // Registering for object makes the serializer route each JSON object it builds as
            // object through Deserialize.
            get { return new[] { typeof(object) }; }
        }

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            return type == typeof(object) ? new DynamicJsonObject(dictionary) : null;
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            throw new NotSupportedException();
        }

        private sealed class DynamicJsonObject : DynamicObject
        {
            private readonly IDictionary<string, object> m_members;

            public DynamicJsonObject(IDictionary<string, object> members)
            {
                m_members = members;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                object value;
                // Returning true even for absent names means a missing member reads as null
                // instead of throwing.
                result = m_members.TryGetValue(binder.Name, out value) ? Wrap(value) : null;
                return true;
            }

            private static object Wrap(object value)
            {
                var members = value as IDictionary<string, object>;
                if (members != null)
                    return new DynamicJsonObject(members);
                // The serializer gives JSON arrays as ArrayList, so each element is wrapped
                // recursively, making objects inside arrays dynamic too; every read builds fresh
                // wrappers.
                var list = value as ArrayList;
                if (list != null)
                    return list.Cast<object>().Select(Wrap).ToList();
                return value;
            }
        }
    }
}
