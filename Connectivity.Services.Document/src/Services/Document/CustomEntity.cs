namespace Connectivity.Services.Document
{
    /// <summary>
    /// A custom object of the vault (an instance of a custom entity definition): its id, name and
    /// number, its definition (subtype) and whether the user may see it. Equal by id.
    /// </summary>
    public partial class CustomEntity : Connectivity.Request.Foundation.Currency.IEntity
    {
        public const string ClassId = "CUSTENT";

        public CustomEntity(long id, string name, string number, long subtypeId, bool isCloaked)
        {
            Id = id;
            Name = name;
            Number = number;
            SubtypeId = subtypeId;
            IsCloaked = isCloaked;
        }

        public long Id { get; private set; }

        public string Name { get; set; }

        public string Number { get; set; }

        /// <summary> The id of the custom entity definition the object belongs to. </summary>
        public long SubtypeId { get; private set; }

        public bool IsCloaked { get; private set; }

        public string EntityClassId
        {
            get { return ClassId; }
        }

        public override bool Equals(object obj)
        {
            CustomEntity other = obj as CustomEntity;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
