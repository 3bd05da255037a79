/*
 * Declares a class whose only member is an empty public constructor, so its instances carry no
 * state.
 */
using System.Security.Cryptography.X509Certificates;

using Autodesk.DataManagement.Addin.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;

using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;

class ConnectionEventHandler
{
    public ConnectionEventHandler()
    {
    }
};
