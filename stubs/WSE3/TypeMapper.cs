// Stand-in for WSE 3's SOAP serialization: copies an object of the client proxy's data types into the
// document server stand-in's types and back, member by member, matched by name.
using System;
using System.Reflection;

namespace Microsoft.Web.Services3
{
    internal static class TypeMapper
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance;

        /// <summary>A server value in the client's types: a type of the server's namespace becomes the client's type of that name.</summary>
        public static object ToClient(object value, Func<Type, Type> toClient)
        {
            if (value == null)
                return null;
            Type type = value.GetType();
            Type element = type.IsArray ? type.GetElementType() : type;
            // Values outside the server's namespace come back as the same object, while a real
            // SOAP round trip gives the client new objects.
            if (element.Namespace != typeof(Autodesk.Connectivity.WebServices.WebServiceBase).Namespace)
                return value;
            Type target = toClient(element);
            if (target == null)
                return value;
            return Convert(value, type.IsArray ? target.MakeArrayType() : target, toClient);
        }

        /// <summary>The value as the target type, member by member; members the target lacks are dropped.</summary>
        public static object Convert(object value, Type target, Func<Type, Type> toClient)
        {
            if (value == null)
                return target.IsValueType ? Activator.CreateInstance(target) : null;
            Type type = value.GetType();
            // A byte array passes through uncopied, so client and server share it, while over SOAP
            // each side would hold its own.
            if (target.IsAssignableFrom(type) && (type.IsPrimitive || type.IsEnum || value is string || value is byte[] || value is Guid || value is DateTime || value is decimal))
                return value;
            if (target == typeof(object))
                return toClient == null ? null : ToClient(value, toClient);
            if (target.IsEnum)
                return Enum.Parse(target, value.ToString());
            if (target.IsArray && type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(target.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(Convert(source.GetValue(i), target.GetElementType(), toClient), i);
                return copy;
            }
            if (target.IsPrimitive || target == typeof(string) || target == typeof(DateTime) || target == typeof(Guid))
                return System.Convert.ChangeType(value, target);
            object result = Activator.CreateInstance(target);
            foreach (PropertyInfo property in type.GetProperties(Members))
            {
                if (property.GetIndexParameters().Length == 0)
                    Set(result, target, property.Name, property.GetValue(value, null), toClient);
            }
            foreach (FieldInfo field in type.GetFields(Members))
                Set(result, target, field.Name, field.GetValue(value), toClient);
            return result;
        }

        private static void Set(object result, Type target, string name, object value, Func<Type, Type> toClient)
        {
            PropertyInfo property = target.GetProperty(name, Members);
            if (property != null && property.CanWrite && property.GetIndexParameters().Length == 0)
            {
                property.SetValue(result, Convert(value, property.PropertyType, toClient), null);
                return;
            }
            FieldInfo field = target.GetField(name, Members);
            if (field != null && !field.IsInitOnly)
                field.SetValue(result, Convert(value, field.FieldType, toClient));
        }
    }
}
