/*
 * Defines the base page for the wizard. Each page records its own step, the steps that Previous
 * and Next lead to, and whether the Previous, Next, Cancel and expand buttons are enabled.
 * Changing an enable flag raises EnableChanged or EnableExpand so that a listening host can update
 * its buttons, while the step targets change without raising anything. The virtual navigation
 * methods are empty hooks that pages override to react to entering a step, leaving it forward or
 * back, or cancelling. The nested argument types let an override set a Cancel flag or mark a
 * cancel request as handled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BulkUpload
{
    /// <summary>
    /// Summary description for WizardControl.
    /// </summary>
    public class WizardControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// The step fields hold the enum's zero value until a derived page assigns them.
        /// </summary>
        private WizardStepType m_navigateStep;
        private WizardStepType m_navigatePreviousTarget;
        private WizardStepType m_navigateNextTarget;
        /// <summary>
        /// Previous, Next and Cancel start enabled, while the expand button starts disabled.
        /// </summary>
        private bool m_enableNavigatePrevious = true;
        private bool m_enableNavigateNext = true;
        private bool m_enableNavigateCancel = true;
        private bool m_enableExpandButton;


        public WizardControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Wizard events

        /// <summary>
        /// Carries which navigation button changed and its new enabled state; both values are fixed
        /// when the object is constructed.
        /// </summary>
        public class EnableChangedEventArgs : EventArgs
        {
            // Constructor
            public EnableChangedEventArgs(NavigateButtonType button, bool enabled)
            {
                NavigateButtonCurrent = button;
                CurrentEnabled = enabled;
            }

            // Properties
            public NavigateButtonType NavigateButton
            {
                get { return NavigateButtonCurrent; }
            }

            public bool Enabled
            {
                get { return CurrentEnabled; }
            }


            // locally maintained state
            readonly NavigateButtonType NavigateButtonCurrent;
            readonly bool CurrentEnabled;
        }

        public class EnableExpandEventArgs : EventArgs
        {
            public EnableExpandEventArgs(bool enableExpand)
            {
                ShowExpandButton = enableExpand;
            }

            public bool EnableExpand
            {
                get { return ShowExpandButton; }
            }

            readonly bool ShowExpandButton;
        }

        /// <summary>
        /// Passed to StepNext and StepBack. Cancel starts false, and an override can set it for the
        /// caller to read.
        /// </summary>
        public class NavigateEventArgs : EventArgs
        {
            private bool m_cancel;

            // Constructor
            public NavigateEventArgs()
            {
            }

            public bool Cancel
            {
                get { return m_cancel; }
                set { m_cancel = value; }
            }
        }

        /// <summary>
        /// Adds Handled, so that a Cancel override can report that the request has already been
        /// answered, as WelcomeControl does after a Yes.
        /// </summary>
        public class NavigateCancelEventArgs : NavigateEventArgs
        {
            private bool m_handled;

            // Constructor
            public NavigateCancelEventArgs()
            {
            }

            public bool Handled
            {
                get { return m_handled; }
                set { m_handled = value; }
            }
        }

        /// <summary>
        /// Browsable(false) keeps these members out of the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public event EventHandler<EnableChangedEventArgs> EnableChanged;

        [Browsable(false)]
        public event EventHandler<EnableExpandEventArgs> EnableExpand;

        /// <summary>
        /// With no subscribers the event is skipped, so raising it before a host attaches has no
        /// effect.
        /// </summary>
        protected void OnEnableChanged(EnableChangedEventArgs e)
        {
            if (EnableChanged != null)
                EnableChanged(this, e);
        }

        protected void OnEnableExpand(EnableExpandEventArgs e)
        {
            if (EnableExpand != null)
                EnableExpand(this, e);
        }


        #endregion

        #region Wizard methods

        /// <summary>
        /// Empty in the base class. Derived pages override only the hooks they need, and a page
        /// that overrides none navigates with no extra behaviour.
        /// </summary>
        public virtual void StepIn()
        {
        }

        public virtual void StepBackIn()
        {
        }

        public virtual void StepNext(NavigateEventArgs e)
        {
        }

        public virtual void StepBack(NavigateEventArgs e)
        {
        }

        public virtual void Cancel(NavigateCancelEventArgs e)
        {
        }

        #endregion

        #region Wizard Properties
        [Browsable(false)]
        public virtual WizardStepType NavigateStep
        {
            get { return m_navigateStep; }
            set { m_navigateStep = value; }
        }

        [Browsable(false)]
        public virtual WizardStepType NavigatePreviousTarget
        {
            get { return m_navigatePreviousTarget; }
            set { m_navigatePreviousTarget = value; }
        }

        [Browsable(false)]
        public virtual WizardStepType NavigateNextTarget
        {
            get { return m_navigateNextTarget; }
            set { m_navigateNextTarget = value; }
        }

        [Browsable(false)]
        public virtual bool EnableNavigatePrevious
        {
            get { return m_enableNavigatePrevious; }
            // The event is raised on every assignment, even when the value is unchanged, so
            // handlers can see repeated notifications.
            set
            {
                m_enableNavigatePrevious = value;
                OnEnableChanged(new EnableChangedEventArgs(NavigateButtonType.Previous, value));
            }
        }

        [Browsable(false)]
        public virtual bool EnableNavigateNext
        {
            get { return m_enableNavigateNext; }
            set
            {
                m_enableNavigateNext = value;
                OnEnableChanged(new EnableChangedEventArgs(NavigateButtonType.Next, value));
            }
        }

        [Browsable(false)]
        public virtual bool EnableNavigateCancel
        {
            get { return m_enableNavigateCancel; }
            set
            {
                m_enableNavigateCancel = value;
                OnEnableChanged(new EnableChangedEventArgs(NavigateButtonType.Cancel, value));
            }
        }

        [Browsable(false)]
        public virtual bool EnableExpandButton
        {
            get { return m_enableExpandButton; }
            // Changes to the expand button go through the separate EnableExpand event, not through
            // EnableChanged.
            set
            {
                m_enableExpandButton = value;
                OnEnableExpand(new EnableExpandEventArgs(value));
            }
        }
        #endregion


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Contained components are disposed only on an explicit Dispose call, not when the
            // finalizer passes false.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardControl));
            this.SuspendLayout();
            // 
            // WizardControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "WizardControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
