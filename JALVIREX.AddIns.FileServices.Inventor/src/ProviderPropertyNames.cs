namespace JALVIREX.AddIns.FileServices.Inventor
{
    /// <summary>
    /// Contains all the Inventor file provider property names.
    /// </summary>
    public static class ProviderPropertyNames
    {
        /// <summary>
        /// Name of the INVENTOR PROJECT FILE provider property.
        /// </summary>
        public static readonly string InventorProjectFile = "Inventor.ProjectFile";

        /// <summary>
        /// Name of the INVENTOR PROJECT FILE USED provider property.
        /// </summary>
        public static readonly string InventorProjectFileUsed = "Inventor.ProjectFile.Used";

        /// <summary>
        /// Name of the INVENTOR PROJECT FILE returned as reference provider property.
        /// </summary>
        public static readonly string InventorProjectFileAsRef = "Inventor.ProjectFile.ReturnAsRef";

        /// <summary>
        /// Name of the INVENTOR PROJECT FILE resolved with WITH_RETURN provider property.
        /// </summary>
        public static readonly string InventorProjectFileResolvedWithReturn = "Inventor.ProjectFile.ResolvedWith.Return";

        /// <summary>
        /// Name of the INVENTOR PROJECT FILE resolved with WITH_RESULT provider property.
        /// </summary>
        public static readonly string InventorProjectFileResolvedWithResult = "Inventor.ProjectFile.ResolvedWith.Result";

        /// <summary>
        /// Name of the INVENTOR REFERENCE IsCloudFile provider property applied when Return.
        /// </summary>
        public static readonly string InventorReferenceIsCloudFileReturn = "Inventor.Reference.IsCloudFile.Return";

        /// <summary>
        /// Name of the INVENTOR REFERENCE IsCloudFile provider property applied when Result.
        /// </summary>
        public static readonly string InventorReferenceIsCloudFileResult = "Inventor.Reference.IsCloudFile.Result";

        /// <summary>
        /// Name of the INVENTOR REFERENCE PermanentDriveId provider property applied when Return.
        /// </summary>
        public static readonly string InventorReferencePermanentDriveIdReturn = "Inventor.Reference.PermanentDriveId.Return";

        /// <summary>
        /// Name of the INVENTOR REFERENCE PermanentDriveId provider property applied when Result.
        /// </summary>
        public static readonly string InventorReferencePermanentDriveIdResult = "Inventor.Reference.PermanentDriveId.Result";
    }
}
