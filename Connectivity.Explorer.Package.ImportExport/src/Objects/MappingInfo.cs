/*
 * Holds a property mapping as a Map web-service object. Pairs converts PairArray into MappingPair
 * objects on read and back through MappingPair.ToProxyArray on write, and ToProxyClass builds a
 * new Map from a MappingInfo's pairs. LoadPreferenceMapping reads a user preference file into a
 * list of pairs and reverses each pair's direction when the file's declared mapping type does not
 * match the requested operation.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Package.ImportExport.Forms;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Explorer.Framework;
using System.IO;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    /// <summary>
    /// This class defines the Property mapping information of the import or export operation.
    /// </summary>
    public class MappingInfo
    {
        #region Member Variables
        private Map m_serverMappingInfoStatue;

        #endregion Member Variables

        #region Constructor/Destructor method
        public MappingInfo(ExportSpecifyAttributsStep attributeStep)
        {
            m_serverMappingInfoStatue = new Map();
        }

        public MappingInfo(ImportSpecifyMappingStep mappingStep)
        {
            m_serverMappingInfoStatue = new Map();
        }

        public MappingInfo(Map serverState)
        {
            m_serverMappingInfoStatue = serverState;
        }
        #endregion Constructor/Destructor method

        #region Property Methods
        /// <summary>
        /// To get or set the MappingInfo for the import operation.
        /// </summary>
        public IEnumerable<MappingPair> Pairs
        {
            get
            {
                if (m_serverMappingInfoStatue.PairArray != null)
                {
                    // Select is deferred, so each enumeration makes new MappingPair objects from
                    // the array present when Pairs was read; editing a returned pair does not
                    // change the Map, and changes must be assigned back through Pairs.
                    return System.Linq.Enumerable.Select(m_serverMappingInfoStatue.PairArray, sms => new MappingPair() { FromName = sms.FromName, ToName = sms.ToName });
                }
                // A null PairArray gives an empty list rather than null.
                return new List<MappingPair>();
            }
            set
            {
                m_serverMappingInfoStatue.PairArray = MappingPair.ToProxyArray(value);
            }
        }

        public static Map ToProxyClass(MappingInfo mapInfo)
        {
            // A null mapInfo gives a Map whose PairArray is null, not an empty array.
            return new Map()
            {
                PairArray = mapInfo == null ? null : MappingPair.ToProxyArray(mapInfo.Pairs)
            };
        }
        #endregion Property Methods

        #region  Server Method
        /// <summary>
        /// We want to see if there is a preferred mapping for the fields
        /// </summary>
        /// <param name="fileName">The mapping preference file.</param>
        /// <param name="operationType">True for import, false for export.</param>
        /// <returns></returns>
        public static ICollection<MappingPair> LoadPreferenceMapping(string fileName, bool operationType) //true:import, false:export
        {
            List<MappingPair> preMappingList = new List<MappingPair>();

            // A missing file is not an error, and the result is then an empty list.
            if (System.IO.File.Exists(fileName))
            {
                UserPreferenceInfo useScenarios = new UserPreferenceInfo();

                List<object> preMappings = null;
                try
                {
                    useScenarios.Load(fileName);
                    System.Collections.Generic.Dictionary<string, object> userPref = useScenarios.UserPreference;
                    // A missing "Mapping" key makes the indexer throw KeyNotFoundException, and a
                    // value of another type becomes null so reading Locations throws; both end up
                    // in the general catch below.
                    UserPreInfo preMapping = userPref["Mapping"] as UserPreInfo;
                    preMappings = preMapping.Locations;
                }
                catch (GenericERPException ex)
                {
                    // A GenericERPException passes through unchanged, while any other failure is
                    // replaced by one whose message depends on operationType.
                    throw;
                }
                catch
                {
                   throw new GenericERPException(operationType? Resource.PropertyImportMappingFileType_Error_Message: Resource.PropertyExportMappingFileType_Error_Message);
                }
                if (preMappings != null && preMappings.Count > 0)
                {
                    // When the file's type matches the operation (an import file for import, an
                    // export file for export), each pair is taken From to To; for any other type
                    // value, including the opposite one, From and To are swapped.
                    if ((operationType && useScenarios.PropertyMappingFileType == Resource.Import_PropertyMapping_Type) || (!operationType && useScenarios.PropertyMappingFileType == Resource.Export_PropertyMapping_Type))
                    {
                        // The foreach casts each element to UserPreMapping, and an element of
                        // another type throws InvalidCastException outside the try, so it is not
                        // wrapped.
                        foreach (UserPreMapping userPreMap in preMappings)
                        {
                            if (IsUserPreferenceMappingValid(userPreMap))
                            {
                                preMappingList.Add(new MappingPair() { FromName = userPreMap.From, ToName = userPreMap.To });
                            }
                        }
                    }
                    else
                    {
                        foreach (UserPreMapping userPreMap in preMappings)
                        {
                            if (IsUserPreferenceMappingValid(userPreMap))
                            {
                                preMappingList.Add(new MappingPair() { FromName = userPreMap.To, ToName = userPreMap.From });
                            }
                        }
                    }
                }
            }
            return preMappingList;
        }

        private static bool IsUserPreferenceMappingValid(UserPreMapping userPreMap)
        {
            bool isValid = true;
            // Rejects a pair only when either name equals string.Empty; null or whitespace-only
            // names are not rejected here.
            if (userPreMap.From == string.Empty || userPreMap.To == string.Empty)
                isValid = false;
            return isValid;
        }
    }
    #endregion Server Method
}
