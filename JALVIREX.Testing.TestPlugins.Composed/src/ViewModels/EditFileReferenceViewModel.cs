/*
 * Backs an edit dialog for one ComposedReference. RefID and Path read and write the passed object
 * directly, so edits take effect at once with no copy or undo, and the OK command only closes the
 * view.
 */
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.PresentationFramework;
using JALVIREX.Testing.TestPlugins.Composed.Data;

namespace JALVIREX.Testing.TestPlugins.Composed.ViewModels
{
    class EditFileReferenceViewModel : ViewModelBase
    {
        public RelayCommand OkEditFileReference { get; set; }

        public string RefID { get { return m_FileReference.RefId; } set { m_FileReference.RefId = value; } }
        public string Path { get { return m_FileReference.Path; } set { m_FileReference.Path = value; } }

        public EditFileReferenceViewModel(ComposedReference fileReference)
        {
            OkEditFileReference = new RelayCommand(OnOkEditFileReference, CanOkEditFileReference);
            m_FileReference = fileReference;
        }

        /// <summary>
        /// The command is always enabled; if an exception is thrown, HandleException gets it and
        /// the command reports disabled.
        /// </summary>
        private bool CanOkEditFileReference(object param)
        {
            try
            {
                return true;
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Nothing is committed here because the property setters have already changed the
        /// reference.
        /// </summary>
        private void OnOkEditFileReference(object param)
        {
            try
            {
                CloseView();
            }
            catch (System.Exception ex)
            {
                HandleException(ex);
            }
        }

        #region Private Members
        private ComposedReference m_FileReference;
        #endregion
    }
}
