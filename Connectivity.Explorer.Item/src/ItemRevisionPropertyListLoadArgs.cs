using System;
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item
{
    /// <summary> Handed to listeners while the item property list loads: the definitions they add to it. </summary>
    public class ItemRevisionPropertyListLoadArgs : EventArgs
    {
        public List<PropertyDefinition> CustomProperties { get; } = new List<PropertyDefinition>();
    }
}
