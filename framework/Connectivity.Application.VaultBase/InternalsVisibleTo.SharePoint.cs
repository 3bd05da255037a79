using System.Runtime.CompilerServices;

// The collaboration-site plug-in reads and saves the site folders over the running application's connection.
[assembly: InternalsVisibleTo("Connectivity.Explorer.SharePoint")]
