using Connectivity.Services.Inventor;
using Connectivity.Services.Inventor.Inventor;
using Xunit;

namespace JobHandlersTests
{
    /// <summary> The Inventor document wrapper the duplicate-search and BOM jobs read documents through. </summary>
    public class InventorDocumentTests
    {
        [Fact]
        public void AWrapperWithoutADocumentGivesAnEmptyReferenceInfo()
        {
            // A missing reference is wrapped without a document, as a released wrapper is.
            new InventorDocument(null).GetReferenceInfo(out ReferenceInfo info);

            Assert.Null(info.RevisionId);
            Assert.Null(info.Indices);
        }
    }
}
