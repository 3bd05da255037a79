using System.Runtime.CompilerServices;

// The cache diagnostics (part 120) inspect the core's caches.
[assembly: InternalsVisibleTo("JALVIREX.Caching.Diagnostics")]
