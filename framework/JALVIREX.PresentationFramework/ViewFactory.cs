using System;
using System.Linq;

namespace JALVIREX.PresentationFramework
{
    /// <summary>Creates a view from its type's full name, looked up in the loaded assemblies.</summary>
    public static class ViewFactory
    {
        public static IView GetView(string viewTypeName)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(viewTypeName, false)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new ArgumentException("Unknown view " + viewTypeName, nameof(viewTypeName));
            }
            return (IView)Activator.CreateInstance(type);
        }
    }
}
