// The reference cache entry is the file-reference provider's (013), which the apprentice hands out.
global using ReferenceFileCacheEntry = Autodesk.DataManagement.Client.ExtensionHandler.Inventor.ReferenceFileCacheEntry;
