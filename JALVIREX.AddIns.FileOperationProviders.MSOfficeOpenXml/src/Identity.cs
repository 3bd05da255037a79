using System;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    /// <summary>
    /// The add-in's identity, the same id as its QualificationData and its property service.
    /// </summary>
    internal static class Identity
    {
        public static readonly Guid ProviderId = new Guid("{AB50FB9E-5E1E-41B4-9E3E-FF172465BF1A}");
    }
}
