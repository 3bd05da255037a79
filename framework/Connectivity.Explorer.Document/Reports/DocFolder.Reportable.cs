namespace Connectivity.Explorer.Document
{
    public partial class DocFolder : IReportableContainerExplorerObject
    {
        /// <summary> The folder as a document entity. </summary>
        public Connectivity.Request.Foundation.Currency.IEntity Entity
        {
            get { return CommandUtils.ToEntity(this); }
        }
    }
}
