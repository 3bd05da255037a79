namespace Connectivity.Explorer.Framework
{
    /// <summary> The command providers (paste, print) a control offers to the main window's commands. </summary>
    public class CommandProviderSet
    {
        /// <summary> The kinds of command a provider can be asked to enable. </summary>
        public enum ProviderType
        {
            Copy,
            Paste,
            Print,
            ShellContextMenu,
            Changeorder,
        }

        public ICopyProvider CopyProvider { get; set; }

        public IPasteProvider PasteProvider { get; set; }

        public IPrintProvider PrintProvider { get; set; }

        /// <summary> How many providers are set. </summary>
        public int Count
        {
            get { return (CopyProvider != null ? 1 : 0) + (PasteProvider != null ? 1 : 0) + (PrintProvider != null ? 1 : 0); }
        }
    }

    /// <summary> Provides pasting into a control. </summary>
    public interface IPasteProvider
    {
        bool IsEnabled(CommandProviderSet.ProviderType pt);
    }

    /// <summary> Provides printing of a control's contents. </summary>
    public interface IPrintProvider
    {
        void PrintPreview();

        void Print(bool show_dialog);
    }
}
