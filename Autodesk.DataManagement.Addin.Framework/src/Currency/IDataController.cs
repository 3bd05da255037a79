using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Addin.Framework.Services;

namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    /// <summary>
    /// The add-in's link to a document server. The framework loads the one of
    /// Autodesk.DataManagement.Addin.Vault.dll (its DataController) by name.
    /// </summary>
    public interface IDataController
    {
        Options SystemOptions { get; set; }
        bool IsConnected { get; }

        /// <summary> The sign-in details last used, to sign in again. </summary>
        object LastUsedConnectInfo { get; }

        void Disconnect(bool silent);

        /// <summary> Drops what the session holds on a file that no open document references any more. </summary>
        void RefreshSession(IFile file, IDocument doc);

        IList<IFileIcon> GetAllFileIcons();
        IList<IFileStatus> GetFileStatus(IList<IFile> files, bool refresh, IDocument doc);

        event EventHandler<SingleEventArg<FileOperation>> FileStatusChanged;
    }

    /// <summary> The data controllers by name, one active (Services.DataControllerManager). </summary>
    public interface IDataControllerManager
    {
        IDataController CreateAndActivate(string name);
        bool Destroy(string name);
        IDataController Get(string name);
        IDataController Active { get; set; }
        void DestroyAll();
    }

    /// <summary> One status icon of the server, with its place in the sort order. </summary>
    public interface IFileIcon
    {
        int SortOrder { get; }
        Icon Icon { get; }
        string Description { get; }
        string Tooltip { get; }
    }

    /// <summary> The server status of a local file. </summary>
    public interface IFileStatus
    {
        IFile File { get; }
        IFileIcon GetIcon(IDocument doc);
    }
}
