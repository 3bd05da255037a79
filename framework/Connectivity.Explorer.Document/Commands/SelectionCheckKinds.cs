namespace Connectivity.Explorer.Document
{
    /// <summary> Which selected objects a command's selection check looks at. </summary>
    public enum EEntitiesToCheck
    {
        File,
        FILES,
        FileVersions,
        OnlyFileOrVersion,
        CustomEntity
    }

    /// <summary> What a command's selection check asks of each object. </summary>
    public enum ECheckType
    {
        IsCheckOut,
        Delete,
        StatusCheck,
        CHECKOUT_AND_LOCAL,
        VAULT_AND_MASTER_CHECKOUT
    }
}
