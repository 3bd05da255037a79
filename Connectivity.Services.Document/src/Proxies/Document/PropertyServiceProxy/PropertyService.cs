namespace Connectivity.Proxies.Document.PropertyServiceProxy
{
    using Connectivity.Proxies.Utils;

    /// <summary>
    /// Proxy of the property service, in the form of DocumentServiceWse: built for a security
    /// context, whose user and ticket go with every call in the security header.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "PropertyServiceSoap", Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class PropertyService : Microsoft.Web.Services3.WebServicesClientProtocol, ISecurityService
    {
        private SecurityContext m_securityContext;

        public PropertyService()
        {
            this.Url = "http://localhost/AutodeskDM/Services/PropertyService.asmx";
        }

        internal PropertyService(SecurityContext secCtxt) : this()
        {
            this.m_securityContext = secCtxt;
        }

        public SecurityHeader SecurityHeaderValue { get; set; }

        internal void UpdateSecurityHeaderValue()
        {
            this.SecurityHeaderValue.UserId = this.m_securityContext.UserID;
            this.SecurityHeaderValue.Ticket = this.m_securityContext.Ticket;
        }

        /// <summary>Signs in again with the account of the security context.</summary>
        public void ReSignIn()
        {
            if (null == this.m_securityContext)
            {
                throw new System.InvalidOperationException("No SecurityContext for ReSignIn()");
            }
            Connectivity.Proxies.Security.SecurityServiceMethods.ReSignIn(this.m_securityContext);
            this.UpdateSecurityHeaderValue();
        }
    }
}
