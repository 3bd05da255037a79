using System.Runtime.CompilerServices;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The editor that a property value provider hands its grid's cell edits to (a dialog sets itself). </summary>
    public static class PropertyValueProviderEditor
    {
        private static readonly ConditionalWeakTable<PropertyProvider.IPropertyValueProvider, IPropertyEditor> s_editors =
            new ConditionalWeakTable<PropertyProvider.IPropertyValueProvider, IPropertyEditor>();

        extension(PropertyProvider.IPropertyValueProvider provider)
        {
            public IPropertyEditor PropertyEditor
            {
                get
                {
                    IPropertyEditor editor;
                    return s_editors.TryGetValue(provider, out editor) ? editor : null;
                }
                set
                {
                    s_editors.Remove(provider);
                    if (value != null)
                        s_editors.Add(provider, value);
                }
            }
        }
    }
}
