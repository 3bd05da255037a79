using System;
using System.Reflection;

namespace Connectivity.Common.BatchPlot
{
    /// <summary>
    /// The text a list shows for an enum value (orientation, colour, scale, page status). Values
    /// without one are not offered in lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedDescriptionAttribute : Attribute
    {
        public LocalizedDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }

        /// <summary> The description of the enum value (of any of its names), or an empty string. </summary>
        public static string GetDescription(object value)
        {
            if (value == null || !value.GetType().IsEnum)
                return string.Empty;
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!Equals(field.GetValue(null), value))
                    continue;
                LocalizedDescriptionAttribute attribute = (LocalizedDescriptionAttribute)GetCustomAttribute(field, typeof(LocalizedDescriptionAttribute));
                if (attribute != null)
                    return attribute.Description;
            }
            return string.Empty;
        }
    }
}
