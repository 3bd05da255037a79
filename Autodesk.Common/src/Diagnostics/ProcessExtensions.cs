/*
 * Extension that wraps a System.Diagnostics.Process in a ProcessWrapper and hands it back as an
 * IProcess.
 */
using System.Diagnostics.CodeAnalysis;

namespace Autodesk.Common.Diagnostics
{
    /// <summary>
    /// Extension methods for <see cref="System.Diagnostics.Process"/> types.
    /// </summary>
    internal static class ProcessExtensions
    {
        #region Methods
        [ExcludeFromCodeCoverage]
        public static IProcess ToIProcess(this System.Diagnostics.Process p)
        {
            // The wrapper throws ArgumentNullException when given a null process.
            return new ProcessWrapper(p);
        }
        #endregion
    }
}
