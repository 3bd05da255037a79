/*
 * Provides the first wizard page, a static check that the required client software is installed,
 * and a case-insensitive string comparer for folder names. The page fixes its navigation at
 * construction: Previous is disabled and Next leads to the data-gathering step. The install check
 * probes a fixed list of registry keys under the local machine hive. If none of them exists, it
 * shows an error listing the supported editions and returns false. Cancelling from this page asks
 * the user to confirm and records the answer on the event arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;


namespace BulkUpload
{
    /// <summary>
    /// Equality ignores letter case by comparing lowercased copies under the current culture, so
    /// for example "Data" and "DATA" are equal.
    /// </summary>
    internal class FolderNameComparer : IEqualityComparer<string>
    {
        bool IEqualityComparer<string>.Equals(string x, string y)
        {
            if (x != null && y != null)
            {
                return x.ToLower().Equals(y.ToLower());
            }
            return x.Equals(y);
        }

        public int GetHashCode(string obj)
        {
            // Hashes the lowercased string, so any two strings that Equals treats as equal get the
            // same hash, as dictionaries and sets require.
            return obj.ToLower().GetHashCode();
        }
    }

    /// <summary>
    /// Summary description for WelcomeControl.
    /// </summary>
    public sealed class WelcomeControl : WizardControl
    {
        private System.Windows.Forms.Label cancelLabel;
        private System.Windows.Forms.Label recommendLabel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label welcomeLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public WelcomeControl()
        {
            InitializeComponent();

            // These setters raise EnableChanged, but no handler can be attached yet during
            // construction, so a host must read the properties after it creates the page.
            NavigateStep = WizardStepType.Welcome;
            NavigatePreviousTarget = WizardStepType.Start;
            NavigateNextTarget = WizardStepType.GatherData;
            EnableNavigatePrevious = false;
            EnableNavigateNext = true;

        }

        /// <summary>
        /// Verify if any component of Vault Client was installed successfully in current operation environment.
        /// If not supported, Autoloader will show related messagebox to user and restrict the further operation.
        /// </summary>
        /// <returns>True if supported, otherwise False</returns>
        public static bool PreCheckVaultInstalled()
        {
            bool isVaultInstalled = false;
            List<string> keyList = new List<string>();
            string regeditPath = @"Software\Autodesk\PLM\";
            keyList.Add(regeditPath + @"Autodesk Vault Professional 29.0");
            keyList.Add(regeditPath + @"Autodesk Vault Collaboration 29.0");
            keyList.Add(regeditPath + @"Autodesk Vault Workgroup 29.0");
            keyList.Add(regeditPath + @"Autodesk Vault Basic 29.0"); 

           
            // OpenSubKey returns null for a missing key, so the first key that opens ends the
            // search. The order of the list only decides which key is probed first.
            foreach (var item in keyList)
            {
                using (RegistryKey theKey = Registry.LocalMachine.OpenSubKey(item))
                {
                    if (theKey != null)
                    {
                        isVaultInstalled = true;
                        theKey.Close();
                        break;
                    }
                }
            }

            if(!isVaultInstalled)
            {
                string vaultDesign = GeneralUtils.ResourceUtil.GetString("IDS_VAULT_DESIGN");
                string vaultWork = GeneralUtils.ResourceUtil.GetString("IDS_VAULT_WORKGROUP");
                string vaultCollaboration = GeneralUtils.ResourceUtil.GetString("IDS_VAULT_COLLABORATION");
                string vaultMfg = GeneralUtils.ResourceUtil.GetString("IDS_VAULT_MANUFACTURING");
                // The error text comes from a resource format string, with the four edition names
                // filled into its placeholders.
                string message = string.Format(GeneralUtils.ResourceUtil.GetString("IDS_PRECHECK_CLIENT_ERROR"), vaultDesign, vaultWork, vaultCollaboration, vaultMfg);
                MessageBox.Show(WizardController.Instance.MainForm, message, GeneralUtils.ResourceUtil.GetString("IDS_PRECHECK_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return isVaultInstalled;
        }

    

        #region Wizard methods

        public override void Cancel(NavigateCancelEventArgs e)
        {
            // Runs only when no earlier handler has dealt with the cancel request; a request that
            // is already handled passes through unchanged.
            if (!e.Handled)
            {
                string alertMsg = GeneralUtils.ResourceUtil.GetString("IDS_INFORM_IF_CANCEL");
                var retVal = MessageBox.Show(this, alertMsg, GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Yes clears Cancel and marks the request handled, while No sets Cancel and leaves
                // Handled false.
                if (retVal == DialogResult.Yes)
                {
                    e.Cancel = false;
                    e.Handled = true;
                }
                else
                {
                    e.Cancel = true;
                }
                return;
            }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeControl));
            this.cancelLabel = new System.Windows.Forms.Label();
            this.recommendLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.welcomeLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelLabel
            // 
            resources.ApplyResources(this.cancelLabel, "cancelLabel");
            this.cancelLabel.BackColor = System.Drawing.Color.Transparent;
            this.cancelLabel.ForeColor = System.Drawing.Color.White;
            this.cancelLabel.Name = "cancelLabel";
            // 
            // recommendLabel
            // 
            resources.ApplyResources(this.recommendLabel, "recommendLabel");
            this.recommendLabel.BackColor = System.Drawing.Color.Transparent;
            this.recommendLabel.ForeColor = System.Drawing.Color.White;
            this.recommendLabel.Name = "recommendLabel";
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.BackColor = System.Drawing.Color.Transparent;
            this.infoLabel.ForeColor = System.Drawing.Color.White;
            this.infoLabel.Name = "infoLabel";
            // 
            // welcomeLabel
            // 
            resources.ApplyResources(this.welcomeLabel, "welcomeLabel");
            this.welcomeLabel.BackColor = System.Drawing.Color.Transparent;
            this.welcomeLabel.ForeColor = System.Drawing.Color.White;
            this.welcomeLabel.Name = "welcomeLabel";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.welcomeLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.infoLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.recommendLabel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.cancelLabel, 1, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // WelcomeControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WelcomeControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
