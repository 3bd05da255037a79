using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BulkUpload.Tests")]
