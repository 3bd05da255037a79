using System;

namespace Autodesk.DataManagement.Addin.Framework.Services
{
    // Use this if EventArgs arguments requirements are overkill.
    public class SingleEventArg<T> : EventArgs 
    {
        /// <summary>
        /// Value is fixed here; handlers can read but not replace it.
        /// </summary>
        public SingleEventArg(T value){
        	Value = value;
        }

        public T Value {get; private set;}
    }


}
