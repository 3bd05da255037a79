using System;
using System.Collections.Generic;

using Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Connectivity.Common;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Source file which deals with commonge of
    /// checking relationship between revisions and versions
    /// </summary>
    internal class RevisionVersionRelationshipHelper
    {
        /// <summary>
        /// Orders relationship pairs by version number ascending; labels are ignored.
        /// </summary>
        private class VersionRevisionComparer : IComparer<KeyValuePair<int, string>>
        {
            public int Compare(KeyValuePair<int, string> x, KeyValuePair<int, string> y)
            {
                return x.Key.CompareTo(y.Key);
            }
        }
        /// <summary>
        /// Helper method which encapsulates common code for selectively returning version number to revision label data from
        /// a set of file versions.
        /// </summary>
        /// <param name="allFileVersions">Set of file versions used to source relationship data</param>
        /// <returns>A list of key value pairs representing the version numbers and corresponding revision labels<br/>
        /// Sorted according to version number</returns>
        public static List<KeyValuePair<int, string>> GetRelationship(List<FileVersionExplorerObject> allFileVersions)
        {
            List<FileVersion> fileVersions = new List<FileVersion>();

            for (int i = 0; i < allFileVersions.Count; i++)
            {
                fileVersions.Add(allFileVersions[i].FileVersion);
            }

            // Looks up labels by version id; versions whose revision label is null or empty get no
            // entry and are left out of the result.
            Dictionary<long, string> revLabels = GetRevisonPropetyValues(fileVersions);
            if (revLabels == null)
            {
                return null;
            }

            List<KeyValuePair<int, string>> returnList = new List<KeyValuePair<int, string>>();
            foreach (FileVersionExplorerObject fv in allFileVersions)
            {
                // The dictionary is keyed by VersionId but queried by Id, so a version is kept
                // only when its Id matches a stored VersionId.
                if (revLabels.ContainsKey(fv.FileVersion.Id))
                    returnList.Add(new KeyValuePair<int, string>(fv.FileVersion.VersionNumber, revLabels[fv.FileVersion.Id]));
            }

            // Ascending version order lets callers walk from the end to find the newest version of
            // each revision.
            returnList.Sort(new VersionRevisionComparer());
            return returnList;
        }

        /// <summary>
        /// Creates the revison labels dictionary for the given file versions.
        /// </summary>
        private static Dictionary<long, string> GetRevisonPropetyValues(List<FileVersion> fileVersions)
        {
            Dictionary<long, string> returnVal = new Dictionary<long, String>();
            foreach (FileVersion fileVersion in fileVersions)
            {
                if (!String.IsNullOrEmpty(fileVersion.RevisionInfo.RevisionLabel))
                {
                    // Add throws on a duplicate key, so two input versions with the same VersionId
                    // would make this throw.
                    returnVal.Add(fileVersion.VersionId, fileVersion.RevisionInfo.RevisionLabel);
                }
            }

            return returnVal;
        }
    }
}
