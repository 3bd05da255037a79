namespace Autodesk.DataManagement.Client.Framework.Vault.Currency
{
    /// <summary> Which versions of related files a gathering takes. </summary>
    public enum VersionGatheringOption
    {
        /// <summary> The latest version of each related file. </summary>
        Latest,
        /// <summary> The versions the given file versions name. </summary>
        LatestSpecific,
    }
}
