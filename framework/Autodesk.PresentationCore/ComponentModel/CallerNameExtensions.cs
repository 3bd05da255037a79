using System.Runtime.CompilerServices;

namespace Autodesk.PresentationCore.ComponentModel
{
    public static class CallerNameExtensions
    {
        /// <summary>The name of the calling member (a property's name inside its accessor).</summary>
        public static string GetCallerName(this object source, [CallerMemberName] string callerName = null)
        {
            return callerName;
        }
    }
}
