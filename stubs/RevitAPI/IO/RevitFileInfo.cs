// Plain stand-in for the Autodesk.Revit.* host API: the basic file information of a model, read
// from the root of a stand-in model file (see StandInModel.cs) without opening it.
using System;
using System.IO;

namespace Autodesk.Revit.IO
{
    public enum Language
    {
        Unknown = -1,
        English_USA = 0,
        German,
        Spanish,
        French,
        Italian,
        Dutch,
        Chinese_Simplified,
        Chinese_Traditional,
        Japanese,
        Korean,
        Russian,
        Czech,
        Polish,
        Hungarian,
        Brazilian_Portuguese
    }

    public class RevitFileInfo
    {
        public string CentralPath { get; private set; }
        public bool IsCentral { get; private set; }
        public bool IsCreatedLocal { get; private set; }
        public bool IsInProgress { get; private set; }
        public bool IsLocal { get; private set; }
        public bool IsWorkshared { get; private set; }
        public Language LanguageWhenSaved { get; private set; }

        /// <summary> The host version the file was saved in, such as "2024". </summary>
        public string Format { get; private set; }

        public string Username { get; private set; }

        public static RevitFileInfo Extract(string filePath)
        {
            var root = StandInModel.Load(filePath).Root;
            string central = StandInModel.Attr(root, "centralPath");
            bool workshared = StandInModel.Flag(root, "workshared", false);
            bool isCentral = workshared && central.Length > 0
                && string.Equals(Path.GetFullPath(central), Path.GetFullPath(filePath), StringComparison.OrdinalIgnoreCase);
            Language language;
            return new RevitFileInfo
            {
                CentralPath = central,
                IsWorkshared = workshared,
                IsCentral = isCentral,
                IsLocal = workshared && !isCentral,
                IsCreatedLocal = workshared && !isCentral && StandInModel.Flag(root, "createdLocal", false),
                IsInProgress = StandInModel.Flag(root, "inProgress", false),
                LanguageWhenSaved = Enum.TryParse(StandInModel.Attr(root, "language", "English_USA"), out language) ? language : Language.Unknown,
                Format = StandInModel.Attr(root, "format"),
                Username = StandInModel.Attr(root, "username")
            };
        }
    }
}
