using System;
using System.Collections.Generic;

namespace Autodesk.Common.Logging
{
    /// <summary>
    /// A log scope that writes its duration when disposed (implemented by <see cref="PerformanceLog"/>).
    /// </summary>
    public interface IPerformanceLog : IDisposable
    {
        void AddCustomProperties(IEnumerable<KeyValuePair<string, string>> customProperties);
    }
}
