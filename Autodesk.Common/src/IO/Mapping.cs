namespace Autodesk.Common.IO
{
    /// <summary>
    /// A one-to-one mapping.
    /// </summary>
    /// <typeparam name="T1">Source type</typeparam>
    /// <typeparam name="T2">Destination type</typeparam>
    [System.Diagnostics.DebuggerDisplay("Mapping {Source.ToString()} to {Destination.ToString()}")]
    public class Mapping<T1, T2>
    {
        /// <summary>
        /// The * string is used to as drive identifiers to denote that the mapping is from the source to EVERYWHERE ELSE
        /// This should otherwise not be present in either the source or destination of any mappings.  
        /// </summary>
        public const string DefaultMappingSource = "*";

        /// <summary>
        /// Create a one-to-one mapping
        /// </summary>
        /// <param name="source">Source object</param>
        /// <param name="destination">Destination object</param>
        public Mapping(T1 source, T2 destination)
        {
            // Both values are stored exactly as given. Null is accepted for either, and nothing
            // here checks them against DefaultMappingSource, so keeping "*" out of ordinary
            // mappings is up to the caller.
            Source = source;
            Destination = destination;
        }

        /// <summary>
        /// Gets the source object
        /// </summary>
        public T1 Source { get; }

        /// <summary>
        /// Gets the destination object
        /// </summary>
        public T2 Destination { get; }
    }
}
