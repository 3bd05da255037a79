/*
 * Writes a single file property into one property set of a structured storage file whose
 * IPropertySetStorage is supplied by the caller. UpdateProperty opens the set named by the
 * property, falling back to the user-defined set and then to creating it. It builds a property
 * specification by numeric ID or by name, converts the value to a Variant, and writes or deletes
 * it. Expected failures come back as returned Exception objects, with null meaning success, while
 * conversion and COM errors during the write are rethrown. The opened property storage lives in a
 * field between steps, and ReleaseInterface frees it on every exit path; the parent set storage
 * stays owned by the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    public class PropertyStorage
    {
        IPropertyStorage m_propStg;
        IPropertySetStorage m_parentIPropSetStg;
        /// <summary>
        /// Accepted spellings for boolean properties, matched after lowercasing, so "YES" and "1"
        /// give true and "No" gives false.
        /// </summary>
        Dictionary<string, bool> m_BooleanValues = new Dictionary<string, bool>() { { "true", true }, { "yes", true }, { "1", true }, 
                                                                                    { "false", false }, { "no", false }, { "0", false } };

        /// <summary>
        /// Keeps only a reference to the parent set storage; nothing is opened until UpdateProperty
        /// runs.
        /// </summary>
        internal PropertyStorage(IPropertySetStorage iPropSetStg)
        {
            m_parentIPropSetStg = iPropSetStg;
        }

        public System.Exception UpdateProperty(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty fileProperty)
        {
            var guid = PropertyUpdateUtils.FormatGuidString(fileProperty.PropSetId, true);
            Guid guid1 = new Guid(guid);
            
            try
            {
                // Opened read/write with exclusive sharing; the returned int is not inspected, so
                // only a thrown exception leads to the fallbacks below.
                m_parentIPropSetStg.Open(ref guid1, Modes.STGM_READWRITE | Modes.STGM_SHARE_EXCLUSIVE, out m_propStg);
            }
            catch
            {
                try
                {
                    ReleaseInterface();             // Release the previous failed property set storage object.
                    // The second attempt always targets the user-defined set, whatever PropSetId
                    // asked for, so a failed open of a summary set ends up writing there.
                    var guid2 = new Guid(PropertySetIds.UserDefinedProprtySetId);
                    m_parentIPropSetStg.Open(ref guid2, Modes.STGM_READWRITE | Modes.STGM_SHARE_EXCLUSIVE, out m_propStg);
                }
                catch
                {
                    ReleaseInterface();

                    // if the Summaryproperty set storage corrupted, then complete clean and recreate user-defined property.
                    Guid fmtid = Guid.Empty;
                    Guid clsId = new Guid(PropertySetIds.UserDefinedProprtySetId);
                    try
                    {
                        // Creates the user-defined set, passing its ID as the format ID and an
                        // empty class ID; a nonzero result or an exception ends the call with a
                        // FailToOpenFile exception.
                        if (m_parentIPropSetStg.Create(ref clsId, ref fmtid, 0, (uint)Modes.STGM_READWRITE | (uint)Modes.STGM_SHARE_EXCLUSIVE, out  m_propStg) != 0)
                        {
                            ReleaseInterface();
                            return new System.Exception(Resource.FailToOpenFile);
                        }
                    }
                    catch
                    {
                        ReleaseInterface();
                        return new System.Exception(Resource.FailToOpenFile);
                    }
                }
            }
            try
            {
                PROPSPEC propSpec = new PROPSPEC();

                //create a PROPSPEC for all property. 
                int propertyId = 0;
                // Exact, case-sensitive string comparison, so only the braced forms held in
                // PropertySetIds match; only these two sets try numeric IDs.
                if (fileProperty.PropSetId.Equals(PropertySetIds.SummaryProprtySetId) ||
                    fileProperty.PropSetId.Equals(PropertySetIds.DocSummaryProprtySetId))
                {
                    propertyId = this.GetPropertyIdFromIndentifier(fileProperty.PropId);
                }

                // A nonzero ID selects lookup by ID. For example, PropId "2" in the summary set
                // gives ID 2, while "Client", "0", or any PropId in the user-defined set is
                // written by name.
                if (propertyId != 0)
                {
                    propSpec.ulKind = (ulong)PRPSPEC.PRSPEC_PROPID;
                    propSpec.Name_Or_ID = new IntPtr(propertyId);
                }
                else
                {
                    propSpec.ulKind = (ulong)PRPSPEC.PRSPEC_LPWSTR;
                    // The name is copied to COM task memory, and that pointer is stored in the
                    // specification.
                    propSpec.Name_Or_ID = Marshal.StringToCoTaskMemUni(fileProperty.PropId);
                }

                object value = fileProperty.Value;

                // handle the null or empty case.
                if (value == null)
                {
                    // Null strings are written as empty strings; null values of other types are
                    // deleted from the user-defined set and refused in the two summary sets.
                    if (fileProperty.PropertyDataType == DataTypeEnum.String)
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        if (fileProperty.PropSetId.Equals(PropertySetIds.UserDefinedProprtySetId))
                        {
                            // Somehow Document Summary can not be deleted.
                            m_propStg.DeleteMultiple(1, ref propSpec);
                            // Deletion counts as success, so null is returned.
                            ReleaseInterface();
                            return null;
                        }
                        else
                        {
                            ReleaseInterface();
                            return new System.Exception(Resource.CannotWriteNullOrBlank);
                        }
                    }
                }

                // handle number case.
                if (fileProperty.PropertyDataType == DataTypeEnum.Numeric)
                {
                    double doubleValue = Convert.ToDouble(fileProperty.Value);
                    if (doubleValue == Convert.ToDouble((int)(doubleValue)))
                    {
                        value = (int)doubleValue;
                    }
                    else
                    {
                        value = doubleValue;
                    }
                }

                // handler boolean case
                if (fileProperty.PropertyDataType == DataTypeEnum.Bool)
                {
                    // An unknown string such as "maybe" throws, and the catch below rethrows it
                    // after the finally block releases the storage.
                    string valueStr = fileProperty.Value.ToString();

                    if (m_BooleanValues.ContainsKey(valueStr.ToLower()))
                    {
                        value = m_BooleanValues[valueStr.ToLower()];
                    }
                    else
                    {
                        throw new System.Exception(Resource.MsgInvalidBoolString);
                    }
                }

                // handle date case
                if (fileProperty.PropertyDataType == DataTypeEnum.DateTime)
                {
                    // Convert.ToDateTime accepts DateTime values and parsable strings;
                    // Variant.FromObject then stores the result as a FILETIME.
                    value = Convert.ToDateTime(fileProperty.Value);
                }

                Variant var = new Variant();
                // FromObject is passed true, so strings become Unicode VT_LPWSTR values; a value
                // whose type it does not handle leaves the Variant empty.
                var = var.FromObject(value, true);
                // Writes one property; the fourth argument, 2, is the first ID that
                // IPropertyStorage::WriteMultiple may assign to a property newly created by name.
                if (m_propStg.WriteMultiple(1, ref propSpec, ref var, 2) != 0)
                {
                    ReleaseInterface();
                    return new System.Exception(Resource.FailToWritebackToFile);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on every exit, including the early returns above; ReleaseInterface nulls
                // the field, so releasing again here is harmless.
                ReleaseInterface();
            }

            return null;
        }

        /// <summary>
        /// Releases the opened property storage and clears the field, so repeated calls do nothing.
        /// </summary>
        void ReleaseInterface()
        {
            if (m_propStg != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_propStg);
                m_propStg = null;
            }
        }
         
        /// <summary>
        /// Parses the identifier as an int; any failure, including null or non-numeric text, gives
        /// 0, which UpdateProperty treats as a request to write by name.
        /// </summary>
        int GetPropertyIdFromIndentifier(string propIdentifier)
        {
            try
            {
                return Int32.Parse(propIdentifier);
            }
            catch
            {
                return 0;
            }
        }
    }
}
