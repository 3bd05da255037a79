namespace CaldeLio.SWDMProvider
{
    /// <summary>
    /// A reference replaced in the document since it was opened.
    /// </summary>
    public class ChangedReference
    {
        public string OriginalReference { get; set; }

        public string NewReference { get; set; }
    }
}
