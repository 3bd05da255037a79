/*
 * Extension method form of IconUtils.ToSmallestIcon, turning icon bytes back into an Icon.
 */
namespace Autodesk.Common.ExtensionMethods
{
    using System.Drawing;
    using Autodesk.Common.Drawing;

    public static class ByteArrayExtensions
    {
        public static Icon ToSmallestIcon(this byte[] value)
        {
            return IconUtils.ToSmallestIcon(value);
        }
    }
}
