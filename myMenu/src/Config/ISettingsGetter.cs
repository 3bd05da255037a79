/*
 * Contract for obtaining settings as a parsed LINQ to XML document.
 */
using System.Xml.Linq;

namespace myMenu.Config
{
    public interface ISettingsGetter
    {
        XDocument GetXDocument();
    }
}
