namespace Connectivity.Explorer.Framework
{
    /// <summary> An object or control that tells which kinds of command provider it enables. </summary>
    public interface ICommandPlugin
    {
        bool IsEnabled(CommandProviderSet.ProviderType pt);
    }

    /// <summary> Provides copying from a control. </summary>
    public interface ICopyProvider
    {
        bool IsEnabled(CommandProviderSet.ProviderType pt);

        void Copy();
    }

    /// <summary> A tree control that expands all its nodes its own way. </summary>
    public interface ICustomExpandAll
    {
    }

    /// <summary> A window's child control that knows its explorer window. </summary>
    public interface IExplorerChild
    {
        ExplorerForm Form { get; set; }
    }

    /// <summary> A control that names the help topic shown for it. </summary>
    public interface IExplorerControlHelpContextProvider
    {
        string HelpContext { get; }
    }

    /// <summary> A dialog that hands out its own context menu. </summary>
    public interface IContextMenuProvider
    {
        DevExpress.XtraBars.PopupMenu GetContextMenu();
    }
}
