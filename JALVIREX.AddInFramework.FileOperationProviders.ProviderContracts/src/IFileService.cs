/*
 * The shared base of both file services: it passes provider properties together with a pipeline
 * list of string values, to set them or update them.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts
{
    [AddInContract()]
    public interface IFileService : IContract
    {
        void SetProperties(ProviderProperty[] properties, IListContract<string> values);

        void UpdateProperties(ProviderProperty[] properties, IListContract<string> values);
    }
}
