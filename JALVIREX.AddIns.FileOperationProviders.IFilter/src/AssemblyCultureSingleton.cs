/*
 * Declares an empty class whose behavior all comes from AppDomainCultureSingletonBase, with itself
 * as the type argument.
 */
namespace JALVIREX.AddIns.FileOperationProviders.IFilter
{
    using Autodesk.Common.Globalize;

    internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton>
    {
    }
}
