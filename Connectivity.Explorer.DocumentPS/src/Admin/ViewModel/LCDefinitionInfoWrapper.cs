/*
 * Collects, for one lifecycle definition, three lookups from state id to access control entries:
 * state-based, item file security and folder file security. All three are filled once in the
 * constructor from DocumentPSRequestWrappers. Keys are each state's Id instead of the state
 * object, so callers look up by id.
 */
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    /// <summary>
    /// Wrapper class used to encapsulate a life cycle definition and all it's associated ACL's
    /// </summary>
    public class LCDefinitionInfoWrapper
    {
        #region Constructor
        public LCDefinitionInfoWrapper(LifecycleDefinition def)
        {
            LCDef = def;
            StateIdToStateBasedACL = new Dictionary<long, List<Ace>>();
            // Dictionary.Add throws ArgumentException if two states in one result share an Id.
            foreach (var stTOace in DocumentPSRequestWrappers.GetStateBasedACLs(def))
            {
                StateIdToStateBasedACL.Add(stTOace.Key.Id, stTOace.Value);
            }
            StateIdToItemFileSecurityACL = new Dictionary<long, List<Ace>>();
            foreach (var stTOace in DocumentPSRequestWrappers.GetItemFileSecurityACLs(def))
            {
                StateIdToItemFileSecurityACL.Add(stTOace.Key.Id, stTOace.Value);
            }
            StateIdToFolderFileSecurityACL = new Dictionary<long, List<Ace>>();
            foreach (var stTOace in DocumentPSRequestWrappers.GetFolderFileSecurityACLs(def))
            {
                StateIdToFolderFileSecurityACL.Add(stTOace.Key.Id, stTOace.Value);
            }
        }
        #endregion

        #region public properties

        public LifecycleDefinition LCDef { get; set; }
        public Dictionary<long, List<Ace>> StateIdToStateBasedACL { get; set; }
        public Dictionary<long, List<Ace>> StateIdToItemFileSecurityACL { get; set; }
        public Dictionary<long, List<Ace>> StateIdToFolderFileSecurityACL { get; set; }

        #endregion
 
    }
}
