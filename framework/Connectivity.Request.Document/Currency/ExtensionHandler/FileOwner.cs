using System;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// Whose files an extension handler serves. A dispatcher registered for an extension with no
    /// owner forwards to the handler of the owner it picks; the names under one value are the names
    /// the handler generations use for the same owner.
    /// </summary>
    [Flags]
    public enum FileOwner
    {
        None = 0,
        AutoCAD = 1,
        Local = AutoCAD,
        Self = AutoCAD,
        Derived = AutoCAD,
        External = AutoCAD,
        ExtensionHandler = AutoCAD,
        Inventor = 2,
        Remote = Inventor,
        Third_Party = Inventor,
        Originator = Inventor,
        Vault = Inventor,
        Autodesk = 4,
        LocalSystem = 8,
        Provider = 16,
        Child = 32,
        Parent = 64,
        Document = 128
    }
}
