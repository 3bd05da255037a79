/*
 * Pairs a server-side and a client-side restriction status, both starting at None, and compares by
 * value: two instances are equal only when both statuses match.
 */
namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    public class Restriction
    {
        public RestrictionStatus ServerRestriction { get; set; }
        public ClientRestrictionStatus ClientRestriction { get; set; }

        public Restriction()
        {
            ServerRestriction = RestrictionStatus.None;
            ClientRestriction = ClientRestrictionStatus.None;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Restriction target = obj as Restriction;
            if (target == null)
            {
                return false;
            }

            if (this.ServerRestriction == target.ServerRestriction && this.ClientRestriction == target.ClientRestriction)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // The hash sums the two underlying enum values, so equal instances hash alike.
            // Different pairs with the same sum also collide, for example 1 and 2 versus 2 and 1.
            return ((int)ServerRestriction + (int)ClientRestriction).GetHashCode();
        }          
    }

}
