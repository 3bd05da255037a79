using System;
using System.Reflection;
using Autodesk.Connectivity.Explorer.Extensibility;
using Common.Localization;

namespace Common
{
    /// <summary>Reads the values of the menu definitions.</summary>
    public static class StringExtensions
    {
        /// <summary>The localized text of a key; text that is no key stays as it is.</summary>
        public static string Localize(this string text)
        {
            string localized;
            if (text != null && DataStandardLocalization.Instance.UIString.TryGetValue(text, out localized))
                return localized;
            return text;
        }

        /// <summary>"GlyphOnly", "TextOnly", "GlyphAndText"; anything else is Default.</summary>
        public static PaintStyle ToPaintStyle(this string text)
        {
            PaintStyle style;
            return Enum.TryParse(text.Trim(), true, out style) ? style : PaintStyle.Default;
        }

        /// <summary>"File", "FileVersion", "Folder", "Item", "ChangeOrder", "Bom"; any other name is a custom entity of that name.</summary>
        public static SelectionTypeId ToSelectionTypeId(this string text)
        {
            FieldInfo field = typeof(SelectionTypeId).GetField(text.Trim(), BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return field != null ? (SelectionTypeId)field.GetValue(null) : new SelectionTypeId(text.Trim());
        }

        /// <summary>The location of that name ("FileMenu", "ActionsMenu", ...), or null.</summary>
        public static CommandSiteLocation ToCommandSiteLocation(this string text)
        {
            FieldInfo field = typeof(CommandSiteLocation).GetField(text.Trim(), BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return field == null ? null : (CommandSiteLocation)field.GetValue(null);
        }
    }
}
