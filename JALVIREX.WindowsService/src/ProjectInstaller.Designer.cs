namespace JALVIREX.WindowsService
{
    using System.ComponentModel;
    using System.ServiceProcess;
    using System.Configuration.Install;

    partial class ProjectInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private ServiceProcessInstaller m_serviceProcessInstaller;
        private ServiceInstaller m_serviceInstaller;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			m_serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();            
			m_serviceInstaller = new System.ServiceProcess.ServiceInstaller();

			m_serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
			m_serviceProcessInstaller.Password = null;
			m_serviceProcessInstaller.Username = null;			

			m_serviceInstaller.Description = "Autodesk File Operations System Service";
			m_serviceInstaller.DisplayName = "Autodesk File Operations System Service";
			m_serviceInstaller.ServiceName = "JALVIREXWindowsService";
			m_serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
			            
            Installers.AddRange(new Installer[] { m_serviceProcessInstaller, m_serviceInstaller});
		}

        #endregion
    }
}
