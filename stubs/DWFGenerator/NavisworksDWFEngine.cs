// Stand-in for the DWF generator's Navisworks engine check (DWFGenerator.NavisworksDWFEngine): the
// stand-in's generator publishes Navisworks models itself, as it does every other format, so the
// engine counts as present.
namespace DWFGenerator
{
    public static class NavisworksDWFEngine
    {
        public static bool IsNavisworksInstalled()
        {
            return true;
        }
    }
}
