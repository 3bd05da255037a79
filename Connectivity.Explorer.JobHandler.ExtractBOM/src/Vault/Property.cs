/*
 * Name/value pair; GetValue converts with Convert.ChangeType, which throws when no conversion
 * exists.
 */
using System;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Vault
{
    public struct Property
    {
        public string Name { get; set; }
        public object Value { get; set; }

        public T GetValue<T>()
        {
            return (T) Convert.ChangeType(Value, typeof (T));
        }
    }
}
