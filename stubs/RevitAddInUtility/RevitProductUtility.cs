// Plain stand-in for the Autodesk.Revit.* host's RevitAddInUtility.dll: the installed products.
// The stand-in host counts as one installed product, Revit 2024, installed in the folder that holds
// this assembly (where the stand-in RevitAPI.dll is deployed too).
using System.Collections.Generic;
using System.IO;

namespace Autodesk.RevitAddIns
{
    public enum RevitVersion
    {
        Unknown = -1,
        Revit2011 = 0, Revit2012, Revit2013, Revit2014, Revit2015, Revit2016, Revit2017, Revit2018,
        Revit2019, Revit2020, Revit2021, Revit2022, Revit2023, Revit2024
    }

    public enum ProductType
    {
        Unknown = -1, Revit = 0, Architecture = 1, Structure = 2, MEP = 3
    }

    public class RevitProduct
    {
        public string Name { get; internal set; }
        public RevitVersion Version { get; internal set; }
        public ProductType Product { get; internal set; }
        public string InstallLocation { get; internal set; }
    }

    public static class RevitProductUtility
    {
        public static List<RevitProduct> GetAllInstalledRevitProducts()
        {
            return new List<RevitProduct>
            {
                new RevitProduct
                {
                    Name = "Revit 2024",
                    Version = RevitVersion.Revit2024,
                    Product = ProductType.Revit,
                    InstallLocation = Path.GetDirectoryName(typeof(RevitProductUtility).Assembly.Location) + Path.DirectorySeparatorChar
                }
            };
        }
    }
}

namespace RevitAddInUtility
{
    /// <summary>Year numbers of the host versions.</summary>
    public static class RevitVersion
    {
        public const int Revit2024 = 2024;
    }
}
