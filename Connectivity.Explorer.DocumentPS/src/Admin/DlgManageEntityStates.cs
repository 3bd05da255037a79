using System.Linq;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Common;

///////////////////////////////////////////////////////////////////////////////////////////////////
// Classes with a "PS" reference in the class name are specialized for the Vault product.
// Other references are generic to all Vault applications.
///////////////////////////////////////////////////////////////////////////////////////////////////
namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// Both handlers take the same SchemeFormatEventArgs; only the delegate name differs between
    /// executing and deleting a scheme format.
    /// </summary>
    public delegate void ExecuteSchemeFormatEventHander(object sender, SchemeFormatEventArgs e);
    public delegate void DeleteSchemeFormatEventHander(object sender, SchemeFormatEventArgs e);
    /// <summary>
    /// Direction a state moves when the order of states in a scheme is changed.
    /// </summary>
    public enum StateReorderDirection 
    { 
        Up,
        Down 
    }
    /// <summary>
    /// Tells the dialog which case it is opened for; a sourceScheme is used when copying, and the
    /// comment on Edit says it can be null.
    /// </summary>
    public enum DialogUsageOption
    {
        Create,    // The dialog is to created a state
        Copy,      // The "create" is a copy from the sourceScheme
        Edit       // The dialog is to create a state scheme - the sourceScheme can be null if save
    }
}
