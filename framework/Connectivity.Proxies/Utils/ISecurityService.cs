namespace Connectivity.Proxies.Utils
{
    /// <summary>A proxy that can sign in again with the account of its security context.</summary>
    public interface ISecurityService
    {
        void ReSignIn();
    }

    /// <summary>Base of the proxy wrappers.</summary>
    public abstract class AspectOrientedBaseClass
    {
    }
}
