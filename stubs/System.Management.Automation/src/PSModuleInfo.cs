// Stand-in for System.Management.Automation.PSModuleInfo of the PowerShell engine: a module loaded into a session.
namespace System.Management.Automation
{
    public sealed class PSModuleInfo
    {
        public PSModuleInfo(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; private set; }

        public string Path { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
