using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Xunit;

namespace DocumentServices.Tests
{
    public class SignInTests : StoreTest
    {
        [Theory]
        [InlineData("Nobody", "")]
        [InlineData(DocumentStore.AdministratorName, "wrong")]
        public void LogIn_refuses_unknown_user_and_wrong_password(string user, string password)
        {
            LogInResult result = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, user, password, AuthenticationFlags.Standard, null);

            Assert.False(result.Success);
            Assert.Null(result.Connection);
            Assert.NotEmpty(result.ErrorMessages);
        }

        [Fact]
        public void LogOut_ends_the_session()
        {
            Connection connection = LogInAdmin();
            Assert.NotEmpty(KnowledgeVaultServiceMethods.GetAllKnowledgeVaults(connection));

            ConnectionManager.LogOut(connection);

            Assert.Throws<SoapException>(() => KnowledgeVaultServiceMethods.GetAllKnowledgeVaults(connection));
        }
    }
}
