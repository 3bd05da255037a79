namespace Connectivity.Explorer.Framework
{
    public partial class CIPService
    {
        /// <summary> The dotted name of a waypoint or value: the parts joined with '.' ("EDM.Dialog.count"). </summary>
        public static string Dotify(params string[] parts)
        {
            return string.Join(".", parts);
        }
    }
}
