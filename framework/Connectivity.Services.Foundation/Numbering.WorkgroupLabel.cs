namespace Connectivity.Services.Foundation
{
    /// <summary> A field that holds the label of the workgroup (site) the number is made in. </summary>
    public class WorkgroupLabelField : NumberingSchemeField
    {
        public WorkgroupLabelField(string name, string label)
        {
            Name = name;
            Label = label;
        }

        public string Label { get; set; }
        public override string PreviewValue { get { return Label; } }
    }
}
