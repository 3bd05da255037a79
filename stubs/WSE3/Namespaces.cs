// Stand-in for WSE 3's policy and messaging namespaces, which the proxies import; none of their
// members is called.
namespace Microsoft.Web.Services3.Design
{
    public class Policy
    {
    }
}

namespace Microsoft.Web.Services3.Messaging
{
    public abstract class SoapClient
    {
    }
}
