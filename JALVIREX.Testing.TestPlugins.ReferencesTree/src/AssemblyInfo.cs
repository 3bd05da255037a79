using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("FileOperationTools.Tests")]
