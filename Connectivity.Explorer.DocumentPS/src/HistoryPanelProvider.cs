/*
 * Filters a file's version history down to the entries a history panel lists. The versions are
 * copied and sorted newest revision first, and newest version first within a revision. One pass
 * then keeps each tip version of its revision, plus the newest version of every run of consumable
 * versions. The provider's display name comes from a resource and also drives equality, hashing
 * and ToString.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS
{
    public class HistoryPanelProvider : IHistoryFilterProvider
    {
        # region IHistoryFilterProvider

        private string m_name = String.Empty;

        public HistoryPanelProvider()
        {
            m_name = Resource.VaultProHistoryFilterName;
        }

        public string DisplayName
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// filter file version
        /// </summary>
        /// <param name="allFileVersions"></param>
        /// <returns></returns>
        public List<FileVersionExplorerObject> FilterFileVersions(List<FileVersionExplorerObject> allFileVersions)
        {
            // Copying leaves the caller's list in its own order, since the sort below works in
            // place.
            List<FileVersionExplorerObject> allFileVersionObject = new List<FileVersionExplorerObject>(allFileVersions);
            List<FileVersionExplorerObject> finalFilterResult = new List<FileVersionExplorerObject>();

            allFileVersionObject.Sort(new VersionRevisionComparer());

            // Holds whether the version just visited was consumable; after the descending sort,
            // that is the next newer version.
            bool IsPrevVersionConsumable = false;
            foreach (FileVersionExplorerObject fileVersion in allFileVersionObject)
            {
                // tip revision -> always add
                if (fileVersion.FileVersion.RevisionInfo.IsTipVersionOfCurrentRevision)
                {
                    finalFilterResult.Add(fileVersion);
                }
                // consume version -> add if the pre-version is non-consume
                else if (((ILifecycleInfo)fileVersion.FileVersion.LifecycleInfo).IsConsumable && IsPrevVersionConsumable == false)
                {
                    // Example: if sorted versions 5, 4 and 3 are consumable and 2 is not, 5 is
                    // kept because nothing came before it, while 4 and 3 are skipped because their
                    // newer neighbour was consumable.
                    finalFilterResult.Add(fileVersion);
                }

                //make this file version as pre-file version, to compare with the next one
                IsPrevVersionConsumable = ((ILifecycleInfo)fileVersion.FileVersion.LifecycleInfo).IsConsumable;
            }

            return finalFilterResult;
        }

        #endregion

        #region override method

        /// <summary>
        /// Two providers are equal when their display names match, which keeps Equals consistent
        /// with GetHashCode below.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var other = obj as HistoryPanelProvider;
            return other != null && string.Equals(this.m_name, other.m_name);
        }

        public override int GetHashCode()
        {
            return m_name.GetHashCode();
        }

        public override string ToString()
        {
            return m_name;
        }

        #endregion

        //private inner class to do the revision order comparision for FileVersionExplorerObject
        private class VersionRevisionComparer : IComparer<FileVersionExplorerObject>
        {
            /// <summary>
            /// Orders by revision Order descending, then by version number descending; for example
            /// (Order 2, v5), (Order 1, v7), (Order 2, v3) sorts as v5, v3, v7.
            /// </summary>
            public int Compare(FileVersionExplorerObject x, FileVersionExplorerObject y)
            {
                float revisionOrderX = x.FileVersion.RevisionInfo.Order;
                float revisionOrderY = y.FileVersion.RevisionInfo.Order;

                if (revisionOrderY != revisionOrderX)
                {
                    return revisionOrderY.CompareTo(revisionOrderX);
                }

                //Interger sence in descending order
                return y.FileVersion.VersionNumber.CompareTo(x.FileVersion.VersionNumber);
            }
        }
    }
}
