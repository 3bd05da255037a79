/*
 * Adds an empty public constructor to the partial GlobalObjects class.
 */
using Connectivity.Common;

namespace d
{
    partial class GlobalObjects
    {
        public GlobalObjects()
        {
        }
    }
}
