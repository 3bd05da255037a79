namespace Connectivity.Request.Vault.Currency
{
    /// <summary> A user of the vault as the requests hand it out. </summary>
    public class User
    {
        public User(long id, string name, string email)
        {
            Id = id;
            Name = name;
            Email = email;
        }

        public long Id { get; private set; }

        public string Name { get; private set; }

        public string Email { get; private set; }
    }
}
