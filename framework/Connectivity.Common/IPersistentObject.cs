namespace Connectivity.Common
{
    /// <summary> An object kept in the user's preferences under an identifier. </summary>
    public interface IPersistentObject
    {
        /// <summary> Drops what is kept under the identifier. </summary>
        void Remove(string identifier);
    }
}
