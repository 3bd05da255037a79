using System;
using System.Diagnostics.CodeAnalysis;

namespace Autodesk.Common.Diagnostics
{
    /// <summary>
    /// Wraps around a <see cref="System.Diagnostics.Process"/>, and provides similar functionality.
    /// All methods should be 1:1 with their counterparts found within <see cref="System.Diagnostics.Process"/>.
    /// </summary>
    internal sealed class ProcessWrapper : IProcess
    {
        #region Fields
        private readonly System.Diagnostics.Process _process;
        #endregion

        #region Constructors
        public ProcessWrapper(System.Diagnostics.Process process)
        {
            // Null is rejected at construction so the members never need to check.
            _process = process ?? throw new ArgumentNullException(paramName: nameof(process));
        }
        #endregion

        #region Methods
        public int Id
        {
            [ExcludeFromCodeCoverage]
            get => _process.Id;
        }

        [ExcludeFromCodeCoverage]
        public void Kill()
        {
            _process.Kill();
        }
        #endregion
    }
}
