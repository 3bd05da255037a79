using System.Windows.Forms;
using Autodesk.DataManagement.Addin.Framework.Currency.Messaging;

namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    /// <summary> Shows messages and logs to the user (Services.Messaging.Handler). </summary>
    public interface IHandler
    {
        void Output(string message, Type type = Type.Info);
        void Output(IMessage message);
        void Output(ILog log);
        bool Prompt(string message);
        DialogResult Prompt(ILog log);
    }
}
