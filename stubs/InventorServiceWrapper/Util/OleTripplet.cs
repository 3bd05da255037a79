// Stand-in for the native Inventor service wrapper's moniker parser (InventorServiceWrapper.Util.OleTripplet):
// a content property moniker names a property set and a property in it, written here as
// "<property set id>!<property id>".
namespace InventorServiceWrapper.Util
{
    public static class OleTripplet
    {
        public class OleTrippletData
        {
            public string PropertySetId { get; set; }
            public string PropertyId { get; set; }

            public static OleTrippletData MonikerToOleTripplet(string moniker)
            {
                int split = moniker.LastIndexOf('!');
                return new OleTrippletData
                {
                    PropertySetId = split < 0 ? string.Empty : moniker.Substring(0, split),
                    PropertyId = moniker.Substring(split + 1)
                };
            }
        }
    }
}
