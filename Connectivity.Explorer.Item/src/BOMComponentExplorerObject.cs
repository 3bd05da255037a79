/*
 * Wraps a BOMComponent so that it can be handled as an explorer object, exposing its Name and Id
 * and treating two wrappers as equal when their Ids match.
 */
using System.Diagnostics.CodeAnalysis;
using Connectivity.Services.Item;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    #region BOMComponentExplorerObject
    [SuppressMessage("Microsoft.Usage", "CA2218:OverrideGetHashCodeOnOverridingEquals")]
    public class BOMComponentExplorerObject
    {
        public BOMComponentExplorerObject(BOMComponent bomComp)
        {
            BOMComponent = bomComp;
        }

        public BOMComponent BOMComponent { get; private set; }

        public string Name
        {
            get
            {
                return BOMComponent.Name;
            }
        }

        public long Id
        {
            get
            {
                return BOMComponent.Id;
            }
        }

        /// <summary>
        /// Returns false for null or for any object that is not a BOMComponentExplorerObject;
        /// otherwise equality depends only on Id, so two wrappers around different component
        /// instances with the same Id are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            BOMComponentExplorerObject other = obj as BOMComponentExplorerObject;

            if (other == null)
            {
                return (false);
            }

            return (Id == other.Id);
        }

        /// <summary>
        /// The cast keeps the low 32 bits of Id, so wrappers with equal Ids always hash alike, as
        /// Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)Id;
        }
    }
    #endregion //BOMComponentExplorerObject
}
