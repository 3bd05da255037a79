/*
 * Describes one reflection call: a method name, its argument values, the binding flags, and the
 * parameter types used to pick an overload. The default flags search both public and non-public
 * instance members. Types is filled on first read from the runtime types of the arguments, unless
 * a caller assigns it first.
 */
using System;
using System.Management.Automation;
using PSInspect;

namespace PSInspector
{
    /// <summary>
    /// Represents sturct for method invoke parameter
    /// </summary>
    public class InvokeMethodParameter
    {
        public InvokeMethodParameter(string name, params object[] parameters)
        {
            this.Name = name;
            this.Parameters = parameters;
            // With no Static flag here, static methods are not matched unless the caller changes
            // Flags.
            this.Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
        }

        private void InitTypesFromParameters()
        {
            // Called only while _types is null. A null element in Parameters throws here, because
            // GetType is called on each element.
            this._types = new System.Type[this.Parameters.Length];
            for (int i = 0; i < this.Parameters.Length; i++)
            {
                this._types[i] = this.Parameters[i].GetType();
            }
        }
        public System.Reflection.BindingFlags Flags { get; set; }
        public string Name { get; private set; }
        public object[] Parameters { get; private set; }

        private System.Type[] _types;
        public System.Type[] Types
        {
            get
            {
                // An explicitly set array, including an empty one, is returned unchanged and never
                // rebuilt from Parameters.
                if (this._types == null)
                {
                    InitTypesFromParameters();
                }
                return this._types;
            }
            set
            {
                this._types = value;
            }
        }

    }
}
