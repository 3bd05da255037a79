namespace Connectivity.Explorer.Framework
{
    /// <summary> An explorer object whose server record, not its contained object, is what the General tab lists. </summary>
    public interface IServerObjectHolder
    {
        object ServerObject { get; }
    }
}
