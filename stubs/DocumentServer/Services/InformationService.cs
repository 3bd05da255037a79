// Stand-in for the document server's information service (Autodesk.Connectivity.WebServices.InformationService):
// the server reports the one product it is configured as, named by the DOCSERVER_PRODUCT environment
// variable or the "DocServerProduct" app setting (default: the professional product).
using System;
using System.Configuration;

namespace Autodesk.Connectivity.WebServices
{
    public partial class InformationService : WebServiceBase
    {
        public const string ProductSetting = "DOCSERVER_PRODUCT";
        public const string BaseProduct = "Autodesk.Vault";
        public const string CollaborationProduct = "Autodesk.VaultCollaboration";
        public const string ProfessionalProduct = "Autodesk.VaultPro";

        /// <summary>The configured product; the professional product holds the collaboration edition's features too. Needs no sign-in.</summary>
        public Product[] GetSupportedProducts()
        {
            string name = Environment.GetEnvironmentVariable(ProductSetting);
            if (string.IsNullOrEmpty(name))
                name = ConfigurationManager.AppSettings["DocServerProduct"];
            if (string.IsNullOrEmpty(name))
                name = ProfessionalProduct;
            bool professional = name == ProfessionalProduct;
            return new[]
            {
                new Product
                {
                    ProductName = name,
                    DisplayName = name,
                    IsProfessionalEdition = professional,
                    IsCollaborationEdition = professional || name == CollaborationProduct,
                },
            };
        }
    }
}
