using System.Runtime.CompilerServices;

// The duplicate-search queries point the document services at their connection's sign-in (ProxyContext).
[assembly: InternalsVisibleTo("Connectivity.ClientShared.Doc")]
