// Stand-in for System.AddIn.Contract (IContract, IListContract<T>) of the .NET Framework, which Mono lacks.
// Written from the calls of the file-operation pipeline (parts 103, 105, 107).
namespace System.AddIn.Contract
{
    public interface IContract
    {
        IContract QueryContract(string contractIdentifier);
        int GetRemoteHashCode();
        bool RemoteEquals(IContract contract);
        string RemoteToString();
        int AcquireLifetimeToken();
        void RevokeLifetimeToken(int token);
    }

    public interface IListContract<T> : IContract
    {
        void Add(T item);
        void Clear();
        bool Contains(T item);
        int IndexOf(T item);
        void Insert(int index, T item);
        bool Remove(T item);
        int GetCount();
        bool GetIsReadOnly();
        T GetItem(int index);
        void SetItem(int index, T value);
        void RemoveAt(int index);
    }
}
