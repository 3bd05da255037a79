using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A revision scheme: up to three scheme formats joined by a delimiter. </summary>
    public class RevisionScheme
    {
        /// <summary> Stands for "no revision scheme" in lists and assignments; its id is the one a file without a scheme has (0). </summary>
        public static readonly RevisionScheme NullRevisionScheme = new RevisionScheme { ID = 0, Name = "None" };

        /// <summary> The characters a scheme may put between its formats' values. </summary>
        public static readonly string[] ValidDelimiters = { ".", "-", "_", "/", ":", ";", "," };

        /// <summary> A new scheme: no server id and no formats yet (-1), which the admin screens fill with their defaults. </summary>
        public RevisionScheme()
        {
            ID = -1;
            PrimarySchmFormatID = -1;
            SecondarySchmFormatID = -1;
            TertiarySchmFormatID = -1;
            Name = string.Empty;
            Description = string.Empty;
            Delimiter = string.Empty;
            Comments = new List<string>();
        }

        public RevisionScheme(string name, string description, string delimiter, long primarySchmFormatID,
            long secondarySchmFormatID, long tertiarySchmFormatID, List<string> comments)
        {
            Name = name;
            Description = description;
            Delimiter = delimiter;
            PrimarySchmFormatID = primarySchmFormatID;
            SecondarySchmFormatID = secondarySchmFormatID;
            TertiarySchmFormatID = tertiarySchmFormatID;
            Comments = comments != null ? new List<string>(comments) : new List<string>();
        }

        public long ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Delimiter { get; set; }
        public long PrimarySchmFormatID { get; set; }
        public long SecondarySchmFormatID { get; set; }
        public long TertiarySchmFormatID { get; set; }
        public List<string> Comments { get; set; }
        public bool IsDefault { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary> Schemes read from the server at different times are the same scheme: the same id. </summary>
        public override bool Equals(object obj)
        {
            RevisionScheme other = obj as RevisionScheme;
            return other != null && other.ID == ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }
}
