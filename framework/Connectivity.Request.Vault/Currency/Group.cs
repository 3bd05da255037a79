namespace Connectivity.Request.Vault.Currency
{
    /// <summary> A group of the vault as the requests hand it out. </summary>
    public class Group
    {
        public Group(long id, string name, bool isActive)
        {
            Id = id;
            Name = name;
            IsActive = isActive;
        }

        public long Id { get; private set; }

        public string Name { get; private set; }

        public bool IsActive { get; private set; }
    }
}
