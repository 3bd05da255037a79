/*
 * Holds one menu command site from the configuration and turns it into the Explorer extensibility
 * CommandSite. AsVaultCommandSite wraps each non-null menu item in a PSMenuCommandItem built with
 * the VDS configuration path from the service locator. Assigning a null Location marks the site
 * invalid through IsValid.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;
using Common;

namespace myMenu.Config
{
    public class CommandSite
    {
        private CommandSiteLocation _location;

        public virtual string Id { get; set; }
        public virtual string Label { get; set; }
        public virtual bool DeployAsPulldown { get; set; }
        public virtual List<MenuItem> MenuItems { get; set; }

        /// <summary>
        /// Once a null value sets IsValid to false, a later non-null location does not set it back
        /// to true.
        /// </summary>
        public virtual CommandSiteLocation Location
        {
            get { return _location; }
            set
            {
                if (value == null)
                {
                    IsValid = false;
                }
                _location = value;
            }
        }

        public Autodesk.Connectivity.Explorer.Extensibility.CommandSite AsVaultCommandSite()
        {
            var vdsConfigurationPath = ServiceLocator.Instance.Get<IVdsConfigurationPath>();
            // Null entries in MenuItems are skipped, and the query is lazy, so each
            // PSMenuCommandItem is created while the loop below adds it.
            var commandItems = MenuItems.Where(a => a != null)
                .Select(a => new PSMenuCommandItem(a, vdsConfigurationPath));


            var commandSite = new Autodesk.Connectivity.Explorer.Extensibility.CommandSite(Id, Label)
                                {
                                    DeployAsPulldownMenu = DeployAsPulldown,
                                    Location = Location
                                };

            foreach (var cmd in commandItems)
            {
                commandSite.AddCommand(cmd.CommandItem);
            }
            return commandSite;
        }

        private bool _isValid = true;

        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }
    }
}
