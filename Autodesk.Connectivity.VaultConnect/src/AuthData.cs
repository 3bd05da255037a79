/*
 * Plain data holder for one user's sign-in details; ShareViewProxy fills its token, name, ID,
 * email and login validity from SSO.
 */
namespace Autodesk.Connectivity.VaultConnect
{
    public class AuthData
    {
        public string User { get; set; }

        public string Email { get; set; }

        public string ID { get; set; }

        public bool IsLoginValid { get; set; }

        public bool IsOAuth2Available { get; set; }

        public string OAuth2Token { get; set; }

        public string AccessToken { get; set; }
    }
}
