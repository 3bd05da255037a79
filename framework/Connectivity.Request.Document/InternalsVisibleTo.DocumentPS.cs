using System.Runtime.CompilerServices;

// The document-features requests call the document services under the request's connection.
[assembly: InternalsVisibleTo("Connectivity.Request.DocumentPS")]
