using System;
using Autodesk.Revit.DB;

namespace Autodesk.Vault.EdmAddIn.Revit.Utils
{
    /// <summary>
    /// The host's question when a loaded family type is already in the model: while existing types
    /// are skipped, the type is reported (file path and type name) and not loaded; else it is
    /// loaded again, overwriting its parameter values as chosen.
    /// </summary>
    internal class FamilyLoadOptionsNoLoad : IFamilyLoadOptions
    {
        private readonly string m_familyFilePath;
        private readonly string m_familyTypeName;
        private readonly Action<string, string> m_registerAlreadyExisting;
        private readonly bool m_skipAlreadyExisting;
        private readonly bool m_overwriteParameterValues;

        public FamilyLoadOptionsNoLoad(string familyFilePath, string familyTypeName, Action<string, string> registerAlreadyExisting,
                                       bool skipAlreadyExisting, bool overwriteParameterValues)
        {
            m_familyFilePath = familyFilePath;
            m_familyTypeName = familyTypeName;
            m_registerAlreadyExisting = registerAlreadyExisting;
            m_skipAlreadyExisting = skipAlreadyExisting;
            m_overwriteParameterValues = overwriteParameterValues;
        }

        public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues)
        {
            overwriteParameterValues = m_overwriteParameterValues;
            if (m_skipAlreadyExisting)
            {
                m_registerAlreadyExisting(m_familyFilePath, m_familyTypeName);
                return false;
            }
            return true;
        }
    }
}
