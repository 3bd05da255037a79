/*
 * Three simple data types, Bool, Integer and String, separate from DataTypeEnum.
 */
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    public enum PropertyDataType
    {
        Bool,
        Integer,
        String
    }
}
