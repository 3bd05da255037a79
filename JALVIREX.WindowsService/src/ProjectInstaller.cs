/*
 * Installs the service to run as LocalSystem with automatic start, then starts it as soon as the
 * install commits.
 */
using System.Configuration.Install;
using System.ServiceProcess;

namespace JALVIREX.WindowsService
{
    using System.ComponentModel;

    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
            // Committed fires only after the whole install succeeds.
            Committed += (s, e) =>
            {
                new ServiceController(m_serviceInstaller.ServiceName).Start();
            };
        }
    }
}
