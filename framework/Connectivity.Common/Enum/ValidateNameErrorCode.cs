namespace Connectivity.Common.Enum
{
    /// <summary> Why a new entity name is refused (NoError: it is accepted). </summary>
    public enum ValidateNameErrorCode
    {
        NoError,
        BlankName,
        MaxLengthExceeded,
        IllegalCharacters,
        BlankFinalName
    }

    /// <summary> Whether a changed access control list is passed on to the entities below. </summary>
    public enum PropagateType
    {
        Disabled,
        Enabled
    }
}
