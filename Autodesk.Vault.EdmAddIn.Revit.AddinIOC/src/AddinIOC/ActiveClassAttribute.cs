/*
 * Marks a class for registration by the class factory, which files the class under the interface
 * type stored here and creates one instance of it; a class can carry the attribute only once.
 */
using System;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;

namespace Autodesk.Vault.EdmAddIn.Revit.AddinIOC
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
    public class ActiveClassAttribute : Attribute
    {
       
        private Type _interface;

        public ActiveClassAttribute(Type itInterface)
        {
            _interface = itInterface;
        }

        /// <summary>
        /// interface which the class is implement
        /// </summary>
        public Type ImplementedInterface
        {
            get { return _interface; }
        }

    }
}
