// Stand-in for System.Management.Automation.PSPropertyInfo of the PowerShell engine: a property of a PSObject.
namespace System.Management.Automation
{
    public abstract class PSPropertyInfo : PSMemberInfo
    {
        public abstract bool IsGettable { get; }

        public abstract bool IsSettable { get; }
    }
}
