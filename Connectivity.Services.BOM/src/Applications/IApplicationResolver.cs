namespace Connectivity.Services.BOM.Applications
{
    /// <summary>
    /// Finds the BOM application by name, or from a file's location.
    /// </summary>
    public interface IApplicationResolver
    {
        /// <summary>
        /// Resolve for a BOM application by the specified
        /// application name
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        IApplication Resolve(string applicationName);
        /// <summary>
        /// Resolves for a BOM application by the specified 
        /// file location.
        /// </summary>
        /// <param name="fileLocation"></param>
        /// <returns></returns>
        IApplication ResolveFor(string fileLocation);
    }
}
