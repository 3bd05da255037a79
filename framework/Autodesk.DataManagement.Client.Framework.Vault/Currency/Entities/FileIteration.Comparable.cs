using System;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public partial class FileIteration : IComparable
    {
        /// <summary> Orders iterations by their id (older first); a non-iteration throws ArgumentException. </summary>
        public int CompareTo(object obj)
        {
            FileIteration other = obj as FileIteration;
            if (other == null)
                throw new ArgumentException("Not a file iteration.", "obj");
            return EntityIterationId.CompareTo(other.EntityIterationId);
        }
    }
}
