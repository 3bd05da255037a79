/*
 * Declares a login data provider that combines DataProviderAdaptor with ILoginDataProvider, and a
 * messaging Handler subclass. Each class has only an empty constructor.
 */
using Autodesk.DataManagement.Addin.Framework;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Services.Messaging;
using Autodesk.DataManagement.Addin.Vault;
using Autodesk.DataManagement.Addin.Workflow;

class CmdLineLoginDataProvider : DataProviderAdaptor, ILoginDataProvider
{
    public CmdLineLoginDataProvider()
    {
    }
}

class CmdLineMessageHandler : Autodesk.DataManagement.Addin.Framework.Services.Messaging.Handler
{
    public CmdLineMessageHandler()
    {
    }
}
