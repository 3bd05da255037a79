/*
 * Maps lowercase type names to the DataTypeEnum categories number, boolean, date, binary and
 * string. Keys come from three sources: SqlDbType member names lowercased (SqlDbType.BigInt gives
 * "bigint"), literal SQL-style names such as "numeric" and "float(53)", and full .NET type names
 * lowercased (typeof(Int32) gives "system.int32"). Every SQL name that
 * PropertyDefinition.GetDataTypes can produce has a key here: "image", "tinyint", "smallint",
 * "int", "bigint", "real", "float(53)", "nvarchar", "datetime", "bit" and "uniqueidentifier".
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using System;
using System.Collections.Generic;
using System.Data;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    internal class PropertyDataTypeDictionary : Dictionary<string, DataTypeEnum>
    {
        /// <summary>
        /// The table is filled once, here. The base Dictionary uses its default case-sensitive
        /// comparer, so a name must be lowercased before lookup. Adding a key that is already
        /// present throws ArgumentException, so a new entry must not repeat a name such as "int" or
        /// "datetime".
        /// </summary>
        public PropertyDataTypeDictionary()
        {
            #region Numeric Data Types

            //Whole Numbers
            //------------------
            //BigInt - An integer (whole number) data type. Range is -9,223,372,036,854,775,808 through 9,223,372,036,854,775,807
            this.Add(SqlDbType.BigInt.ToString().ToLower(), DataTypeEnum.NumberType);

            //Decimal
            //----------------
            this.Add(SqlDbType.Float.ToString().ToLower(), DataTypeEnum.NumberType);
            //Floating precision number data from -1.79E + 308 through 1.79E + 308.
            this.Add(SqlDbType.Int.ToString().ToLower(), DataTypeEnum.NumberType);
            //Integer (whole number) data from -2^31 (-2,147,483,648) through 2^31 - 1 (2,147,483,647).
            this.Add(SqlDbType.Real.ToString().ToLower(), DataTypeEnum.NumberType);
            //Floating precision number data from -3.40E + 38 through 3.40E + 38.
            this.Add(SqlDbType.SmallInt.ToString().ToLower(), DataTypeEnum.NumberType);
            //Integer data from -2^15 (-32,768) through 2^15 - 1 (32,767).
            this.Add(SqlDbType.TinyInt.ToString().ToLower(), DataTypeEnum.NumberType);
            //Integer data from 0 through 255.
            this.Add("dec", DataTypeEnum.NumberType);
            this.Add("numeric", DataTypeEnum.NumberType);
            // Bit is the only SQL-derived boolean key, and GetDataTypes sends vt:bool here.
            this.Add(System.Data.SqlDbType.Bit.ToString().ToLower(), DataTypeEnum.BooleanType);
            //Integer data with either a 1 or 0 value.

            #endregion

            #region Date Data Types
            this.Add(SqlDbType.DateTime.ToString().ToLower(), DataTypeEnum.DateType);
            #endregion

            #region Binary Data Types
            // Image is the one binary key, and GetDataTypes routes both vt:blob and vt:cf to it
            // through "image".
            this.Add(SqlDbType.Image.ToString().ToLower(), DataTypeEnum.BinaryType);
            //Variable-length binary data from 0 through 2^31 - 1 (2,147,483,647) bytes.
            #endregion

            #region Text and Graphic Data Types

            this.Add(SqlDbType.NText.ToString().ToLower(), DataTypeEnum.StringType);
            //Variable-length Unicode data with a maximum string length of 2^30 - 1 (1,073,741,823) characters.
            this.Add(SqlDbType.NVarChar.ToString().ToLower(), DataTypeEnum.StringType);
            //Variable-length Unicode data with a maximum string length of 2^31 - 1 (2,147,483,647) characters.
            this.Add(SqlDbType.UniqueIdentifier.ToString().ToLower(), DataTypeEnum.StringType);
            // Free text and GUIDs ("uniqueidentifier" above) both land in StringType, not
            // BinaryType.
            this.Add("text", DataTypeEnum.StringType);
            // variable--length data and a maximum length of 231-1 bytes
            this.Add("date", DataTypeEnum.DateType);
            this.Add("number", DataTypeEnum.NumberType);
            // "float(53)" is the name GetDataTypes gives both vt:r8 and vt:cy, so it needs its own
            // key apart from "float".
            this.Add("float(53)", DataTypeEnum.NumberType);
            this.Add("boolean", DataTypeEnum.BooleanType);
            #endregion

            #region Types as Found in API
            // These keys are Type.ToString() results, which are namespace-qualified, so the key
            // for a string is "system.string", not "string".
            this.Add(typeof(string).ToString().ToLower(), DataTypeEnum.StringType);
            this.Add(typeof(Char).ToString().ToLower(), DataTypeEnum.StringType);
            this.Add(typeof(Guid).ToString().ToLower(), DataTypeEnum.StringType);
            this.Add(typeof(Uri).ToString().ToLower(), DataTypeEnum.StringType);

            // Signed and unsigned integers, floats and decimal all collapse to NumberType, so the
            // category keeps no width or sign.
            this.Add(typeof(Byte).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(SByte).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(Single).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(Decimal).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(Double).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(UInt16).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(Int16).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(UInt32).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(Int32).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(UInt64).ToString().ToLower(), DataTypeEnum.NumberType);
            this.Add(typeof(Int64).ToString().ToLower(), DataTypeEnum.NumberType);

            this.Add(typeof(DateTime).ToString().ToLower(), DataTypeEnum.DateType);
            this.Add(typeof(Boolean).ToString().ToLower(), DataTypeEnum.BooleanType);

            // An array type's name carries brackets, which gives the key "system.byte[]".
            this.Add(typeof(Byte[]).ToString().ToLower(), DataTypeEnum.BinaryType);
            #endregion
        }
    }

}
