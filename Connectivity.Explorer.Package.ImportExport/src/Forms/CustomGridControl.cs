namespace Connectivity.Explorer.Package.ImportExport.Forms
{
}
