/*
 * Runs work behind a modal, cancellable progress dialog and turns step counts into percentages
 * between StartPercent and EndPrecent. Start blocks on the dialog and returns the result that
 * WorkComplete stored, while the work calls Step and StepToEnd.
 */
using System.ComponentModel;
using Connectivity.Common;
using System;

namespace Autodesk.DataManagement.Addin.Framework.Utilities
{    
    public class ProgressControl
    {
        CommonProgressDlg _ui;
        int _totalSteps;
        int _stepCount;
        object _result;

        public ProgressControl()
        {
            StartPercent = 0;
            EndPrecent = 100;
        }

        public object Start(string title, DoWorkEventHandler handler, object arg = null)
        {
            _ui = new CommonProgressDlg(title, title);
            _ui.AllowCancel = true;
            _ui.Argument = new Tuple<ProgressControl, object>(this, arg);
            _ui.DoWork += ((object sender, DoWorkEventArgs e) => { handler(sender, e); });
            _ui.RunWorkerCompleted += WorkComplete;
            _ui.ShowDialog();
            return _result;
        }

        public int StartPercent { get; set; }
        public int EndPrecent { get; set; }
        public int TotalSteps
        {
            get { return _totalSteps; }
            set
            {
                _stepCount = 0;
                _totalSteps = value;
            }
        }

        //! return : true to continue, 
        //           false to stop ( cancelled by user )
        public bool Step(string title, string text1, string text2, string text3)
        {
            if (_stepCount < _totalSteps)
            {
                // Multiplying before dividing keeps integer precision: from 0 to 100 with
                // TotalSteps 3, the steps report 0, 33 and 66, and StepToEnd supplies the final
                // 100. Calls past TotalSteps, or with TotalSteps 0, report nothing but still
                // return the cancel state.
                var currentPercent = StartPercent + ((EndPrecent - StartPercent) * _stepCount / TotalSteps);
                _ui.ReportProgress(currentPercent, title, text1, text2, text3);
                
                // increase step count
                _stepCount ++;
            }

            return !_ui.CancellationPending;
        }

        public void StepToEnd()
        {
            _ui.ReportProgress(EndPrecent, _ui.DialogTitle, _ui.Text1, _ui.Text2, _ui.Text3);
        }

        void WorkComplete(object sender, RunWorkerCompletedEventArgs e) 
        {
            // Cancellation or an error gives null, so a null from Start cannot be told apart from
            // work that returned null.
            _result = (e.Cancelled || e.Error != null) ? null : e.Result;
        }
    }
}
