using System.Globalization;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Request.Foundation.Shared
{
    /// <summary> Category helpers shared by the request libraries and the admin pages. </summary>
    public static class CategoryUtils
    {
        /// <summary> The category's colour as its ARGB value in a string: the key of the category glyphs. </summary>
        public static string GetColorIntValueAsString(EntityCategory category)
        {
            return category.Color.ToArgb().ToString(CultureInfo.InvariantCulture);
        }
    }
}
