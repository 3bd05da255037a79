namespace Autodesk.DataManagement.Client.Framework.Forms.Interfaces
{
    /// <summary>A program's own help for the framework's dialogs: asked whether it shows a topic, then to show it.</summary>
    public interface ICustomHelpProvider
    {
        bool CanShowHelp(string helpId, object helpContext);

        void ShowHelp(string helpId, object helpContext);
    }
}
