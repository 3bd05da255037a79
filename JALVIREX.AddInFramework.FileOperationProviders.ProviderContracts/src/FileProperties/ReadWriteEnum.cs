/*
 * A property's access level: None, Read, or ReadAndWrite.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties
{
    public enum ReadWriteEnum
    {
        None,
        Read,
        ReadAndWrite
    }
}
