/*
 * Helpers that turn service-contract property results into the test data type. Absolute path
 * values are rewritten relative to the assembly folder, except paths under C:\WINDOWS, which stay
 * absolute.
 */
using JALVIREX.SDK.UnitTest.DataType;
using System;

namespace JALVIREX.Testing.Common
{
    public class TestUtil
    {
        protected static string GetRelativePathExceptFontFiles(string rootDir, string fullPath)
        {
            // ToUpper makes the prefix check case-insensitive, so "c:\windows\fonts\x.ttf" is
            // returned unchanged.
            if (fullPath.ToUpper().StartsWith("C:\\WINDOWS"))
                return fullPath;
            else
                return SDK.UnitTest.Utils.Helper.GetRelativePath(rootDir, fullPath);
        }

        /// <summary>
        /// Builds a new array of the same length and order. IsGlobal and Name are copied as they
        /// are. A null array throws at the Length read.
        /// </summary>
        public static ProviderPropertyResult[] ConvertServiceContractProvPropResToProvPropResult(JALVIREX.Service.Contracts.ProviderPropertyResult[] resultProperties)
        {
            var providerPropertyResults = new ProviderPropertyResult[resultProperties.Length];
            for (int i = 0; i < providerPropertyResults.Length; i++)
            {
                providerPropertyResults[i] = new ProviderPropertyResult();
                providerPropertyResults[i].IsGlobal = resultProperties[i].IsGlobal;
                providerPropertyResults[i].Name = resultProperties[i].Name;

                // Only rooted values are treated as paths. A relative path or any other text, such
                // as "10", is copied unchanged.
                if (System.IO.Path.IsPathRooted(resultProperties[i].Value))
                {
                    providerPropertyResults[i].Value = GetRelativePathExceptFontFiles(Autodesk.Common.IO.Directory.AssemblyDirectory, resultProperties[i].Value);
                }
                else
                {
                    providerPropertyResults[i].Value = resultProperties[i].Value;
                }
            }

            return providerPropertyResults;
        }

    }
}
