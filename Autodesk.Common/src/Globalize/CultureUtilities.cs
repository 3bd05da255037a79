/*
 * Reports whether resources for an IETF language tag exist for a resource type, and also counts
 * the assembly's neutral resources language as available.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Autodesk.Common.Globalize
{
    public static class CultureUtilities
    {
        public static bool IsCultureAvailableFromResources(Type resourceType, string ietfLanguage)
        {

            ResourceManager resourceManager = new ResourceManager(resourceType);
            resourceManager.IgnoreCase = true;
            var ci = CultureInfo.GetCultureInfoByIetfLanguageTag(ietfLanguage);
            var defaultLanguage = GetNeutralLanguageFromAssembly(resourceType.Assembly);
            // Because tryParents is false, only this exact culture's resource set counts, not a
            // parent-culture fallback; the neutral-language match covers resources built into the
            // main assembly.
            if (resourceManager.GetResourceSet(ci, true, false) != null || 
                ci.IetfLanguageTag.Equals(defaultLanguage, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }
        private static string GetNeutralLanguageFromAssembly(Assembly assembly)
        {
            var attributes = assembly.GetCustomAttributes(typeof(NeutralResourcesLanguageAttribute), inherit: false);
            // Stays empty when the assembly declares no NeutralResourcesLanguage attribute.
            string result = "";
            if (attributes != null && attributes.Any())
            {
                result = (attributes[0] as NeutralResourcesLanguageAttribute)?.CultureName;
            }

            return result;
        }
    }
}
