namespace Connectivity.Explorer.DocumentPS.Properties
{
    /// <summary>
    /// The name some files use for the plug-in's strings; they stand in <see cref="Resource"/>,
    /// whose members this class inherits.
    /// </summary>
    internal class Resources : Resource
    {
    }
}
