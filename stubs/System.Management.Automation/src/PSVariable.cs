// Stand-in for System.Management.Automation.PSVariable of the PowerShell engine: a named variable of a session.
namespace System.Management.Automation
{
    public class PSVariable
    {
        public PSVariable(string name) : this(name, null) { }

        public PSVariable(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public virtual object Value { get; set; }

        public string Description { get; set; }
    }
}
