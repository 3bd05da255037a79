namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> How a lifecycle definition's states treat the system access-control lists. </summary>
    public enum SysAclBeh
    {
        NONE,
        ReplaceFolderAclWithInitialSysAclForFile,
        StateSetsFolderSecurity
    }

    /// <summary> The revision bump a lifecycle transition applies. </summary>
    public enum BumpRevisionEnum
    {
        NONE,
        NoChange = NONE,
        BumpPrimary,
        BumpSecondary,
        BumpTertiary
    }

    /// <summary> Which file versions of a state may be purged. </summary>
    public enum RestrictPurgeOption
    {
        IncludeNone,
        NoneFileVersion,
        AllFileVersion,
        FirstAndLastFileVersion,
        LastFileVersion,
        OnlyGarbageFiles
    }

    /// <summary> Whether the files linked to an item take the state's security. </summary>
    public enum ItemFileSecurityType
    {
        NotSet,
        None,
        Use
    }

    /// <summary> Whether the files of a folder take the state's security. </summary>
    public enum FolderFileSecurityType
    {
        NotSet,
        None,
        Use
    }

    /// <summary> Who may run a transition. </summary>
    public enum TransitionPermissionType
    {
        All = 1
    }
}
