using System.Runtime.CompilerServices;

// The AutoCAD add-in's search command (149) takes its connection from ConnectionManager.
[assembly: InternalsVisibleTo("Vault")]
