// Stand-in for the pipeline attributes of the .NET Framework's System.AddIn, which Mono lacks.
// The add-in store (AddInStore) discovers pipeline segments by these attributes.
namespace System.AddIn
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class AddInAttribute : Attribute
    {
        public AddInAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Publisher { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
    }
}

namespace System.AddIn.Pipeline
{
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class AddInContractAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HostAdapterAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddInAdapterAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class AddInBaseAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class QualificationDataAttribute : Attribute
    {
        public QualificationDataAttribute(string name, string value) { Name = name; Value = value; }
        public string Name { get; }
        public string Value { get; }
    }

    public enum AddInSegmentType
    {
        HostViewOfAddIn,
        HostSideAdapter,
        Contract,
        AddInSideAdapter,
        AddInView,
        AddIn
    }
}
