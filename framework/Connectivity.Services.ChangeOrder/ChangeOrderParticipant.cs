namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A user that can take part in change-order routings.</summary>
    public class ChangeOrderParticipant
    {
        public ChangeOrderParticipant(long id, string name)
        {
            Id = id;
            Name = name;
        }

        public long Id { get; private set; }
        public string Name { get; private set; }
    }
}
