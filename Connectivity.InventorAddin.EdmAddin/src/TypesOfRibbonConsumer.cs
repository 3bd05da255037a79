using System;

namespace Connectivity.InventorAddin.EdmAddin
{
    /// <summary>
    /// Enum to define which ribbon consumers are to be created.  
    /// </summary>
    [Flags]
    public enum TypesOfRibbonConsumer
    {
        /// <summary>
        /// Zero so that a value with no flag bits set reads as no consumers; the other members are
        /// single bits so they can be combined.
        /// </summary>
        None = 0x00000000,
        Minimal = 0x00000001,
        Full = 0x00000002
    }
}
