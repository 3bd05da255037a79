namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> How a file is shown: in a document viewer (downloaded first) or on the web. </summary>
    public enum ViewFileType
    {
        ViewFileTypeDocument,
        Web
    }
}
