/*
 * Three file kinds numbered from zero: Dwg is 0, Idw 1, Ipn 2.
 */
namespace Connectivity.Inventor.Forms
{
    public enum FileType
    {
        Dwg = 0,
        Idw,
        Ipn,
    }
}
