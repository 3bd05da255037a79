using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BulkUpload
{
    /// <summary>
    /// Runs the wizard in its form: the Start step signs in to the vault, then each step's page is
    /// shown in the form's root panel in turn. Next, Back and Cancel ask the current page first
    /// (StepNext, StepBack, Cancel); a page that sets Cancel keeps the wizard where it is. The pages
    /// turn the navigation buttons on and off through their Enable* properties.
    /// </summary>
    public sealed class WizardController
    {
        private static readonly WizardController s_instance = new WizardController();
        private readonly Dictionary<WizardStepType, WizardControl> m_controls = new Dictionary<WizardStepType, WizardControl>();
        private readonly CommandContext m_commandContext = new CommandContext();

        private WizardController()
        {
        }

        public static WizardController Instance
        {
            get { return s_instance; }
        }

        public WizardForm WizardForm { get; private set; }

        /// <summary>The owner of the wizard's message boxes.</summary>
        public Form MainForm
        {
            get { return WizardForm; }
        }

        public WizardControl CurrentControl { get; private set; }

        public CommandContext CommandContext
        {
            get { return m_commandContext; }
        }

        /// <summary>The page of the step, made on first use.</summary>
        public WizardControl GetWizardControl(WizardStepType step)
        {
            WizardControl control;
            if (!m_controls.TryGetValue(step, out control))
            {
                control = CreateControl(step);
                if (control == null)
                    return null;
                control.EnableChanged += Control_EnableChanged;
                control.EnableExpand += Control_EnableExpand;
                m_controls.Add(step, control);
            }
            return control;
        }

        private WizardControl CreateControl(WizardStepType step)
        {
            switch (step)
            {
                case WizardStepType.Welcome:
                    return new WelcomeControl();
                case WizardStepType.GatherData:
                    return new GatherDataControl();
                case WizardStepType.DataScanReportFix:
                    return new DataScanReportFixControl();
                case WizardStepType.VaultStructure:
                    return new VaultStructureControl();
                case WizardStepType.FinalValidation:
                    return new DataFinalValidationControl();
                case WizardStepType.DataSubSetting:
                    return new DataSubSettingControl { WizardForm = WizardForm };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Takes over the form's navigation buttons, signs in (the Start step) and shows the first
        /// page. False when the sign-in was cancelled; the wizard then does not start.
        /// </summary>
        public bool Start(WizardForm form)
        {
            WizardForm = form;
            form.NavigateNext.Click += (s, e) => Next();
            form.NavigatePrevious.Click += (s, e) => Back();
            form.NavigateCancel.Click += (s, e) => Cancel();
            form.NavigateHelp.Click += (s, e) => HelpProvider.Instance().SendF1Key();
            form.ExpandButton.Visible = false;
            if (LoginHelper.Instance.Connection == null && !LoginHelper.Instance.LogIn())
                return false;
            ShowStep(WizardStepType.Welcome, false);
            return true;
        }

        /// <summary>Moves to the next page unless the current page stops it.</summary>
        public void Next()
        {
            WizardControl current = CurrentControl;
            if (current == null || !current.EnableNavigateNext)
                return;
            WizardControl.NavigateEventArgs e = new WizardControl.NavigateEventArgs();
            current.StepNext(e);
            if (!e.Cancel && CurrentControl == current && GetWizardControl(current.NavigateNextTarget) != null)
                ShowStep(current.NavigateNextTarget, false);
        }

        /// <summary>Moves to the previous page unless the current page stops it.</summary>
        public void Back()
        {
            WizardControl current = CurrentControl;
            if (current == null || !current.EnableNavigatePrevious)
                return;
            WizardControl.NavigateEventArgs e = new WizardControl.NavigateEventArgs();
            current.StepBack(e);
            if (!e.Cancel && CurrentControl == current && GetWizardControl(current.NavigatePreviousTarget) != null)
                ShowStep(current.NavigatePreviousTarget, true);
        }

        /// <summary>Asks the current page; unless it keeps the wizard open, the wizard closes and signs out.</summary>
        public void Cancel()
        {
            WizardControl current = CurrentControl;
            WizardControl.NavigateCancelEventArgs e = new WizardControl.NavigateCancelEventArgs();
            if (current != null)
                current.Cancel(e);
            if (e.Cancel)
                return;
            LoginHelper.Instance.LogOut();
            WizardForm.Close();
        }

        private void ShowStep(WizardStepType step, bool back)
        {
            WizardControl control = GetWizardControl(step);
            Panel root = WizardForm.UIRoot;
            root.SuspendLayout();
            root.Controls.Clear();
            control.Dock = DockStyle.Fill;
            root.Controls.Add(control);
            root.ResumeLayout();
            CurrentControl = control;
            WizardForm.NavigatePrevious.Enabled = control.EnableNavigatePrevious;
            WizardForm.NavigateNext.Enabled = control.EnableNavigateNext;
            WizardForm.NavigateCancel.Enabled = control.EnableNavigateCancel;
            if (control.EnableExpandButton)
                WizardForm.ShowExpandButton();
            else
                WizardForm.HideExpandButton();
            if (back)
                control.StepBackIn();
            else
                control.StepIn();
        }

        private void Control_EnableChanged(object sender, WizardControl.EnableChangedEventArgs e)
        {
            if (sender != CurrentControl || WizardForm == null)
                return;
            switch (e.NavigateButton)
            {
                case NavigateButtonType.Previous:
                    WizardForm.NavigatePrevious.Enabled = e.Enabled;
                    break;
                case NavigateButtonType.Next:
                    WizardForm.NavigateNext.Enabled = e.Enabled;
                    break;
                case NavigateButtonType.Cancel:
                    WizardForm.NavigateCancel.Enabled = e.Enabled;
                    break;
            }
        }

        private void Control_EnableExpand(object sender, WizardControl.EnableExpandEventArgs e)
        {
            if (sender != CurrentControl || WizardForm == null)
                return;
            if (e.EnableExpand)
                WizardForm.ShowExpandButton();
            else
                WizardForm.HideExpandButton();
        }
    }
}
