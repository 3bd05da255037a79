using System.Runtime.CompilerServices;

// The tests call the internal classes as the native module does.
[assembly: InternalsVisibleTo("AutoCADAddin.Tests")]
