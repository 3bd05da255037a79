namespace JALVIREX.Testing.TestPlugins.Core
{
    /// <summary>The state of a plug-in's running operation, as shown by the host.</summary>
    public enum OperationStatus
    {
        NoOrOperationComplete,
        Started,
        InProgress,
        Completed,
    }
}
