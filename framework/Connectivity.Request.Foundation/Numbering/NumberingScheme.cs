namespace Connectivity.Request.Foundation.Numbering
{
    /// <summary> The kinds of entity that numbering schemes number. </summary>
    public enum SchemeCategory
    {
        ItemItem,
        ChangeOrder,
        File,
    }

    /// <summary> A numbering scheme a user picks from: its id and name. </summary>
    public class NumberingScheme
    {
        public NumberingScheme(long schemeId, string name, bool isDefault)
        {
            SchemeID = schemeId;
            Name = name;
            IsDefault = isDefault;
        }

        public long SchemeID { get; private set; }

        public string Name { get; private set; }

        public bool IsDefault { get; private set; }

        /// <summary> The name, as the scheme lists show it. </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
