// Plain stand-in for the Autodesk.Revit.* host API: the file format of a stand-in model. A model
// file (.rvt/.rfa) is XML:
//   <RevitModel workshared="false" centralPath="" format="2024" language="English_USA" username="" >
//     <ProjectInformation Author="" Name="" Number="" ... />
//     <View id="1" name="3D" viewType="ThreeD" template="false" printable="true" />
//     <View id="2" name="Plan" viewType="DrawingSheet" sheetNumber="A101" />
//     <Link id="10" type="RevitLink" path="..\links\a.rvt" pathType="Relative" loaded="true" />
//   </RevitModel>
using System;
using System.IO;
using System.Xml.Linq;

namespace Autodesk.Revit
{
    internal static class StandInModel
    {
        public static XDocument Load(string path)
        {
            try
            {
                XDocument xml = XDocument.Load(path);
                if (xml.Root == null || xml.Root.Name != "RevitModel")
                {
                    throw new Exceptions.InvalidOperationException("Not a model file: " + path);
                }
                return xml;
            }
            catch (System.Xml.XmlException e)
            {
                throw new Exceptions.InvalidOperationException("Not a model file: " + path, e);
            }
        }

        public static void Save(XDocument xml, string path)
        {
            xml.Save(path);
        }

        public static string Attr(XElement e, string name, string fallback = "")
        {
            XAttribute a = e.Attribute(name);
            return a == null ? fallback : a.Value;
        }

        public static bool Flag(XElement e, string name, bool fallback)
        {
            XAttribute a = e.Attribute(name);
            return a == null ? fallback : string.Equals(a.Value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
