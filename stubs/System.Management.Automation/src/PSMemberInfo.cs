// Stand-in for System.Management.Automation.PSMemberInfo of the PowerShell engine: a member of a PSObject.
namespace System.Management.Automation
{
    public abstract class PSMemberInfo
    {
        public abstract string Name { get; }

        public abstract object Value { get; set; }
    }
}
