using System;
using System.Collections.Generic;

namespace Connectivity.ClientShared.Doc.API.Model
{
    /// <summary> How a duplicate-search call went: the exceptions it met, none when it succeeded. </summary>
    public class DSApiStatus
    {
        public List<Exception> Exceptions { get; } = new List<Exception>();
    }
}
