namespace Autodesk.DataManagement.Addin.Workflow
{
    /// <summary> Hands the sign-in workflow its parameters. </summary>
    public class LoginDataProvider
    {
        public LoginDataProvider(ConnectParam param)
        {
            Param = param;
        }

        public ConnectParam Param { get; private set; }
    }
}
