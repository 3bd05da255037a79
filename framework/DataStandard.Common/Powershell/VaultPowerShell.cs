/*
 * Hands out PowerShell instances, each in its own freshly opened runspace that shares one
 * diagnostics object, so every script's dsDiag.Trace calls add to the same Lines list.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace Common.Powershell
{
    /// <summary>Gives PowerShell sessions for the data-standard scripts, each with its diagnostics object as dsDiag.</summary>
    public class VaultPowerShell
    {
        private static readonly VaultPowerShell s_instance = new VaultPowerShell();
        private readonly VaultDiag m_diag = new VaultDiag();

        public static VaultPowerShell Instance()
        {
            return s_instance;
        }

        public VaultDiag Diag
        {
            get { return m_diag; }
        }

        public PowerShell GetPS()
        {
            Runspace runspace = RunspaceFactory.CreateRunspace();
            runspace.Open();
            // SessionStateProxy can set variables only on an opened runspace, hence Open first;
            // scripts then see this object as $dsDiag.
            runspace.SessionStateProxy.SetVariable("dsDiag", m_diag);
            PowerShell ps = PowerShell.Create();
            ps.Runspace = runspace;
            return ps;
        }
    }
}
