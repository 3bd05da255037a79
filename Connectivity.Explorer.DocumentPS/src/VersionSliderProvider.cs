/*
 * Builds the revision labels a version slider shows and maps each label back to a version number.
 * LabelsForSlider must run before GetVersionNumberByVersionLabel, since it fills the
 * label-to-version dictionary that the lookup reads.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.DocumentPS
{
    public class VersionSliderProvider : IVersionSliderProvider
    {
        # region IVersionSliderProvider

        private string m_name = String.Empty;

        private Dictionary<string, int> m_RevisionVersionDic = new Dictionary<string, int>();

        public VersionSliderProvider()
        {
            m_name = Resource.VaultProVersionSliderExtensionName;
        }

        public string DisplayName
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// Method to return the version number for a given revision label
        /// </summary>
        /// <param name="selectedVersionLabel"></param>
        /// <returns></returns>
        public int GetVersionNumberByVersionLabel(string selectedVersionLabel)
        {
            // A label not produced by the last LabelsForSlider call throws an ArgumentException
            // carrying that label.
            if (m_RevisionVersionDic.ContainsKey(selectedVersionLabel))
            {
                return m_RevisionVersionDic[selectedVersionLabel];
            }
            else
            {
                throw new ArgumentException(selectedVersionLabel);
            }
        }

        public List<string> LabelsForSlider(List<FileVersionExplorerObject> allFileVersions)
        {
            // The helper returns version-number and label pairs sorted ascending by version
            // number, or null.
            List<KeyValuePair<int, string>> revLabels = RevisionVersionRelationshipHelper.GetRelationship(allFileVersions);
            return GetAllRevisionLabels(revLabels);
        }
        #endregion

        private List<string> GetAllRevisionLabels(List<KeyValuePair<int, string>> relationshipList)
        {
            // A null or empty relationship list gives an empty label list.
            if (relationshipList == null || relationshipList.Count <= 0)
            {
                return new List<string>();
            }
            //clear the dict at firsr place
            m_RevisionVersionDic.Clear();
            List<string> returnList = new List<string>();

            string lastLabel = string.Empty;
            // Walks from the highest version down and keeps a label only when it differs from the
            // one just seen, so each label maps to its highest version. Example: (1,A), (2,A),
            // (3,B) maps B to 3 and A to 2, and builds [B, A], which is reversed to [A, B].
            for (int i = relationshipList.Count - 1; i >= 0; i--)
            {
                if (relationshipList[i].Value != lastLabel)
                {
                    lastLabel = relationshipList[i].Value;
                    returnList.Add(relationshipList[i].Value);
                    //map this revision label to its latest version number
                    m_RevisionVersionDic.Add(lastLabel, relationshipList[i].Key);
                }
            }
            //sort with rev A on top
            returnList.Reverse();

            return returnList;
        }

    }
}
