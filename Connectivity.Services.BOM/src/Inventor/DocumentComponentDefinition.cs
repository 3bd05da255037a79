/*
 * Wraps an Inventor component definition as IComponentDefinition; after Dispose drops it, IsSet
 * and IsFactory are false and GetDefinition returns null.
 */
using Inventor;

namespace Connectivity.Services.BOM.Inventor;

public class DocumentComponentDefinition (ComponentDefinition componentDefinition):
    IComponentDefinition, System.IDisposable
{
    public bool IsSet => componentDefinition is not null;
    public bool IsFactory => GetDefinition<AssemblyComponentDefinition>()?.IsiAssemblyFactory ?? false;
    public T? GetDefinition<T>() where T : class => componentDefinition as T;
    public void Dispose() => componentDefinition = null;
}
