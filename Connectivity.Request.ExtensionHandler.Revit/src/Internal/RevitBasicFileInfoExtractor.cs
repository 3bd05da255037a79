/*
 * Reads a Revit file's header metadata through Autodesk.Revit.IO.RevitFileInfo and copies it into
 * a RevitBasicFileInfo. Extract copies the flags, paths and user name as they are, stores the
 * Format text as SavedInVersion, and converts the language through parseLanguage.
 */
namespace Connectivity.Request.ExtensionHandler.Revit.Internal
{
    using Autodesk.Revit.IO;

    public class RevitBasicFileInfoExtractor
    {
        public static RevitBasicFileInfo Extract(string filePath)
        {
            // Nothing here catches exceptions from reading the file, so any error reaches the
            // caller; Open has no handler around this call either.
            Autodesk.Revit.IO.RevitFileInfo fileInfo = Autodesk.Revit.IO.RevitFileInfo.Extract(filePath);

            // Each call returns a new object, never null, holding the values read at extraction
            // time.
            return new RevitBasicFileInfo()
            {
                CentralPath = fileInfo.CentralPath
                ,
                IsCentral = fileInfo.IsCentral
                ,
                IsCreatedLocal = fileInfo.IsCreatedLocal
                ,
                IsInProgress = fileInfo.IsInProgress
                ,
                IsLocal = fileInfo.IsLocal
                ,
                IsWorkshared = fileInfo.IsWorkshared
                ,
                LanguageWhenSaved = parseLanguage(fileInfo.LanguageWhenSaved)
                ,
                SavedInVersion = fileInfo.Format
                ,
                Username = fileInfo.Username
            };
        }

        /// <summary>
        /// Maps each language by matching case names rather than by casting, so the result does not
        /// depend on the two enums sharing a numeric order. The case order here differs from the
        /// declaration order of RevitBasicFileInfo.Language, which does not matter for a switch.
        /// </summary>
        private static RevitBasicFileInfo.Language parseLanguage(
            Autodesk.Revit.IO.Language revitIOLanguage)
        {
            switch (revitIOLanguage)
            {
                case Autodesk.Revit.IO.Language.Brazilian_Portuguese:
                    return RevitBasicFileInfo.Language.Brazilian_Portuguese;
                case Autodesk.Revit.IO.Language.Chinese_Simplified:
                    return RevitBasicFileInfo.Language.Chinese_Simplified;
                case Autodesk.Revit.IO.Language.Chinese_Traditional:
                    return RevitBasicFileInfo.Language.Chinese_Traditional;
                case Autodesk.Revit.IO.Language.Czech:
                    return RevitBasicFileInfo.Language.Czech;
                case Autodesk.Revit.IO.Language.German:
                    return RevitBasicFileInfo.Language.German;
                case Autodesk.Revit.IO.Language.English_USA:
                    return RevitBasicFileInfo.Language.English_USA;
                case Autodesk.Revit.IO.Language.French:
                    return RevitBasicFileInfo.Language.French;
                case Autodesk.Revit.IO.Language.Hungarian:
                    return RevitBasicFileInfo.Language.Hungarian;
                case Autodesk.Revit.IO.Language.Italian:
                    return RevitBasicFileInfo.Language.Italian;
                case Autodesk.Revit.IO.Language.Japanese:
                    return RevitBasicFileInfo.Language.Japanese;
                case Autodesk.Revit.IO.Language.Korean:
                    return RevitBasicFileInfo.Language.Korean;
                case Autodesk.Revit.IO.Language.Dutch:
                    return RevitBasicFileInfo.Language.Dutch;
                case Autodesk.Revit.IO.Language.Polish:
                    return RevitBasicFileInfo.Language.Polish;
                case Autodesk.Revit.IO.Language.Russian:
                    return RevitBasicFileInfo.Language.Russian;
                case Autodesk.Revit.IO.Language.Spanish:
                    return RevitBasicFileInfo.Language.Spanish;
                // Any Revit IO language without a case here becomes Unknown.
                default:
                    return RevitBasicFileInfo.Language.Unknown;
            }
        }
    }
}
