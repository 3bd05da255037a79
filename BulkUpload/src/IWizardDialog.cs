using System.Windows.Forms;

namespace BulkUpload
{
    /// <summary>
    /// Interface for wizard dialog.
    /// </summary>
    public interface IWizardDialog
    {
        /// <summary>
        ///   Button for displaying the Help topic for the form.
        /// </summary>
        Button NavigateHelp { get; }

        /// <summary>
        ///   Button for navigating to the previous form.
        /// </summary>
        Button NavigatePrevious { get; }

        /// <summary>
        ///   Button for navigating to the next form.
        /// </summary>
        Button NavigateNext { get; }

        /// <summary>
        ///   Button for navigating to Cancel the wizard form.
        /// </summary>
        Button NavigateCancel { get; }

        /// <summary>
        ///   UI root object for the Wizard.
        /// </summary>
        Panel UIRoot { get; }

        /// <summary>
        ///   Dialog visible state. TRUE means the dialog is displayed on screen. FALSE, hidden.
        /// </summary>
        bool Display { get; set; }

        /// <summary>
        ///   Bottom UI root object for the Wizard.
        /// </summary>
        Panel BottomUIRoot { get; }
    }
}
