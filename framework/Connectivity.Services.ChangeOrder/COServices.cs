namespace Connectivity.Services.ChangeOrder
{
    /// <summary>The change-order service of the running client.</summary>
    public partial class COServices : ChangeOrderServiceGateway
    {
        private static readonly COServices s_instance = new COServices();

        public static COServices Instance
        {
            get { return s_instance; }
        }
    }
}
