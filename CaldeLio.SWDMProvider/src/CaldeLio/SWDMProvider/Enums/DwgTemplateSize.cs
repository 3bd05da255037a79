/*
 * Sheet template sizes, cast from the seventh number of SheetProperties' array; unlike paper size
 * it adds None.
 */
namespace CaldeLio.SWDMProvider.Enums
{
    public enum DwgTemplateSize
    {
        Asize=0,
        AsizeVertical=1,
        Bsize=2,
        Csize=3,
        Dsize=4,
        Esize=5,
        A4size=6,
        A4sizeVertical=7,
        A3size=8,
        A2size=9,
        A1size=10,
        A0size=11,
        Custom=12,
        None=13
    }
}
