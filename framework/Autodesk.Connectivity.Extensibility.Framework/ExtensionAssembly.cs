/*
 * Wraps an extension's assembly with the company and product that its assembly attributes declare,
 * read once at construction.
 */
using System.Reflection;

namespace Autodesk.Connectivity.Extensibility.Framework
{
    /// <summary>The assembly of an extension, with the company and product it names in its attributes.</summary>
    public class ExtensionAssembly
    {
        public ExtensionAssembly(Assembly assembly)
        {
            Assembly = assembly;
            AssemblyCompanyAttribute company = (AssemblyCompanyAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute));
            AssemblyProductAttribute product = (AssemblyProductAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            // An assembly lacking either attribute gets an empty string rather than null, so
            // readers need no null check.
            Company = company == null ? string.Empty : company.Company;
            ProductName = product == null ? string.Empty : product.Product;
        }

        public Assembly Assembly { get; private set; }
        public string Company { get; private set; }
        public string ProductName { get; private set; }
    }
}
