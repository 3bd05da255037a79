using System.Drawing;

namespace Autodesk.DataManagement.Addin.Vault.Command
{
    /// <summary>
    /// One command as the add-ins show it: its name (menus), alternative name (ribbon), tooltips
    /// and icons for the current theme.
    /// </summary>
    public class Impl
    {
        public Impl(Id id)
        {
            Id = id;
        }

        public Id Id { get; private set; }
        public string Name { get; set; }
        public string AlternativeName { get; set; }
        public string Tooltip { get; set; }
        public string TooltipEx { get; set; }
        public Icon SmallIcon { get; set; }
        public Icon BigIcon { get; set; }
        public Icon TooltipIcon { get; set; }
    }
}
