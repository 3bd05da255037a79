// The provider views namespace that FilePropertyService imports; nothing in it is used.
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log.Extensions
{
}
