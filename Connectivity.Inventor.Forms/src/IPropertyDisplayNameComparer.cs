/*
 * Orders properties by display name using the culture-sensitive string CompareTo.
 */
using System.Collections.Generic;
using Connectivity.Inventor.Forms.Presentation;

namespace Connectivity.Inventor.Forms
{
    public class IPropertyDisplayNameComparer : IComparer<IProperty>
    {
        public int Compare(IProperty x, IProperty y) => x.DisplayName.CompareTo(y.DisplayName);
    }
}
