using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Testing.Common
{
    /// <summary>
    /// Maps the local definition types onto the service contract input type; fields are copied one
    /// to one.
    /// </summary>
    public class FilePropsCurrencyConverter
    {
        /// <summary>
        /// method to convert a single FilePropertyDefinition instance to FilePropertyIn instance
        /// </summary>
        /// <param name="fProp"></param>
        /// <returns></returns>
        public JALVIREX.Service.Contracts.FilePropertyIn FilePropDefToFilePropIn(FilePropertyDefinition fProp) 
        {
            // Value is assigned by reference, so a mutable value such as a byte array is shared
            // with the source.
            return new JALVIREX.Service.Contracts.FilePropertyIn()
            {
                PropId = fProp.PropID,
                PropSetId = fProp.PropSetID,
                PropertyDataType = fProp.PropertyDataType,
                Value = fProp.Value
            };
        }

        /// <summary>
        /// Method to convert a List of FilePropertyDefinition instances to a List of FilePropertyIn instances
        /// </summary>
        /// <param name="fPropList"></param>
        /// <returns></returns>
        public List<JALVIREX.Service.Contracts.FilePropertyIn> ListFilePropDefToListFilePropIn(List<FilePropertyDefinition> fPropList) 
        {
            List<JALVIREX.Service.Contracts.FilePropertyIn> fPropINList = new List<JALVIREX.Service.Contracts.FilePropertyIn>();
            fPropINList.AddRange(fPropList.Select(x => FilePropDefToFilePropIn(x)));
            return fPropINList;
        }

        /// <summary>
        /// method to convert a single FileProperty instance to FilePropertyIn instance
        /// </summary>
        /// <param name="fProp"></param>
        /// <returns></returns>
        public JALVIREX.Service.Contracts.FilePropertyIn FilePropToFilePropIn(JALVIREX.Service.Contracts.FileProperty fProp)
        {
            return new JALVIREX.Service.Contracts.FilePropertyIn()
            {
                PropId = fProp.PropId,
                PropSetId = fProp.PropSetId,
                PropertyDataType = fProp.PropertyDataType,
                Value = fProp.Value
            };
        }

        /// <summary>
        /// Method to convert a List of FileProperty instances to a List of FilePropertyIn instances
        /// </summary>
        /// <param name="fPropList"></param>
        /// <returns></returns>
        public List<JALVIREX.Service.Contracts.FilePropertyIn> ListFilePropToListFilePropIn(List<JALVIREX.Service.Contracts.FileProperty> fPropList)
        {
            List<JALVIREX.Service.Contracts.FilePropertyIn> fPropINList = new List<JALVIREX.Service.Contracts.FilePropertyIn>();
            fPropINList.AddRange(fPropList.Select(x => FilePropToFilePropIn(x)));
            return fPropINList;
        }
    }
}
