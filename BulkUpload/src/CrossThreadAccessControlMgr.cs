/*
 * Static helpers that let worker threads update wizard controls and show message boxes. Each
 * helper checks InvokeRequired on the container it is given. Off the UI thread, it calls itself
 * again through Control.Invoke with the same arguments, using a delegate of matching signature.
 * That second call runs on the container's thread and takes the direct branch. Invoke blocks the
 * caller until the UI thread has run the call, so a value set by one helper is in place before the
 * next helper starts.
 */
using System.Windows.Forms;

namespace BulkUpload
{
    class CrossThreadAccessControlMgr
    {
        /// <summary>
        /// The private constructor prevents instances, since every member is static.
        /// </summary>
        private CrossThreadAccessControlMgr()
        {
        }

        /// <summary>
        /// Only the container decides which thread runs the call, so the label must belong to the
        /// same UI thread as the container.
        /// </summary>
        public static void SetLabelText(Control container, Label label, string text)
        {
            if (container.InvokeRequired)
            {
                SetLabelTextHandler labelTextHandler = new SetLabelTextHandler(SetLabelText);
                container.Invoke(labelTextHandler, new object[] { container, label, text });
            }
            else
            {
                label.Text = text;
            }
        }

        public static void SetDefaultCursor(WizardControl container)
        {
            if (container.InvokeRequired)
            {
                SetCursorHandler cursorHandler = new SetCursorHandler(SetDefaultCursor);
                container.Invoke(cursorHandler, new object[] { container });
            }
            else
            {
                // Puts the cursor back to the default arrow, which can only be done on the UI
                // thread, hence the marshaling above.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        public static void SetProgressControlPosition(WizardControl container, ProgressExControl progressExControl, int pos)
        {
            if (container.InvokeRequired)
            {
                SetProgressControlPositionHandler cursorHandler = new SetProgressControlPositionHandler(SetProgressControlPosition);
                container.Invoke(cursorHandler, new object[] { container, progressExControl, pos });
            }
            else
            {
                progressExControl.Position = pos;
            }
        }

        public static void InitializeProgressExControl(WizardControl container, ProgressExControl progressExControl, int pos)
        {
            if (container.InvokeRequired)
            {
                // Reuses the position delegate because this method has the same signature as
                // SetProgressControlPosition.
                SetProgressControlPositionHandler cursorHandler = new SetProgressControlPositionHandler(InitializeProgressExControl);
                container.Invoke(cursorHandler, new object[] { container, progressExControl, pos });
            }
            else
            {
                progressExControl.Initialize(pos);
            }
        }

        public static void EnableNavigateNext(WizardControl container, bool isEnabled)
        {
            if (container.InvokeRequired)
            {
                EnableButtonHandler enableButtonHandler = new EnableButtonHandler(EnableNavigateNext);
                container.Invoke(enableButtonHandler, new object[] { container, isEnabled });
            }
            else
            {
                container.EnableNavigateNext = isEnabled;
            }
        }

        public static void FocuseNavigatePrevious(WizardForm container)
        {
            if (container.InvokeRequired)
            {
                FocuseNavigateButtonHandler enableButtonHandler = new FocuseNavigateButtonHandler(FocuseNavigatePrevious);
                container.Invoke(enableButtonHandler, new object[] { container });
            }
            else
            {
                // Focuses the form's previous-navigation button.
                container.NavigatePrevious.Focus();
            }

        }

        public static void EnableNavigatePrevious(WizardControl container, bool isEnabled)
        {
            if (container.InvokeRequired)
            {
                EnableButtonHandler enablePreviousButtonHandler = new EnableButtonHandler(EnableNavigatePrevious);
                container.Invoke(enablePreviousButtonHandler, new object[] { container, isEnabled });
            }
            else
            {
                container.EnableNavigatePrevious = isEnabled;
            }
        }

        public static void PopupErrorMessageBox(Control container, string message, string caption)
        {
            if (container.InvokeRequired)
            {
                ErrorMessageHandler errHandler = new ErrorMessageHandler(PopupErrorMessageBox);
                container.Invoke(errHandler, new object[] { container, message, caption });
            }
            else
            {
                // The result is discarded because the box offers only OK.
                _ = MessageBox.Show(container, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static DialogResult PopupWarningMessageBox(Control container, string message, string caption)
        {
            // Stays DialogResult.None if the marshaled call returns anything that is not a
            // DialogResult.
            DialogResult dlgRslt = DialogResult.None;
            // With a null container the thread check is skipped, and the box is shown on the
            // calling thread with no owner window.
            if (container != null && container.InvokeRequired)
            {
                WarningMessageHandler warnHandler = new WarningMessageHandler(PopupWarningMessageBox);
                // Invoke returns the delegate's return value as an object, so it is type-checked
                // before unboxing.
                object result = container.Invoke(warnHandler, new object[] { container, message, caption });
                if (result is DialogResult)
                {
                    dlgRslt = (DialogResult)result;
                }
            }
            else
            {
                // Offers OK and Cancel, and the caller receives whichever button was pressed.
                dlgRslt = MessageBox.Show(container, message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            }
            return dlgRslt;
        }

        public static void EnableCopyFileProgressAnimation(PictureBox control , bool enable)
        {
            // Here the PictureBox itself, not a wizard container, decides which thread runs the
            // update.
            if(control.InvokeRequired)
            {
                control.Invoke(new CopyFileProgressAnimationHandler(EnableCopyFileProgressAnimation),new object[]{control,enable});
            }
            else
            {
                // True shows the animated image and false shows its still first frame, both looked
                // up by resource name.
                if(enable)
                {
                    control.Image = GeneralUtils.ResourceUtil.GetImage("CopyFileProgressAnimation");
                }
                else
                {
                    control.Image = GeneralUtils.ResourceUtil.GetImage("CopyFileProgress1stFrame");
                }
                // Refresh repaints at once instead of waiting for the next paint message.
                control.Refresh();
            }

        }
    }
}
