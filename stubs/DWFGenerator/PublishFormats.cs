// Stand-in for the DWF generator's publish entry points by format (DWFGenerator.PublishFormatType,
// SourceDocumentTypeEnum, DWFCreateCenter.PublishToFormat and the CreateDWFFile forms that take the
// host version or the views): each publishes through the stand-in's Create calls into the working
// folder, under the source's name with the format's extension.
using System.Collections;
using System.IO;

namespace DWFGenerator
{
    public enum PublishFormatType
    {
        DWF,
        PDF,
        DXF,
        STEP,
        JPG,
        DesignVisualizationWhipEnabled,
        DesignVisualizationIfc
    }

    public enum SourceDocumentTypeEnum
    {
        Model,
        Drawing
    }

    public static class DWFCreateCenterPublishing
    {
        /// <summary> Publishes to the output path, or when it is null to the working folder (else the source's folder). </summary>
        public static DWFGeneratorResult PublishToFormat(this DWFCreateCenter center, string srcPath, string outPath, PublishFormatType formatType, ArrayList layouts)
        {
            switch (formatType)
            {
                case PublishFormatType.DWF:
                case PublishFormatType.DesignVisualizationWhipEnabled:
                case PublishFormatType.DesignVisualizationIfc:
                    return center.CreateDWFFile(srcPath, OutputPath(center, srcPath, outPath, ".dwf"), layouts);
                case PublishFormatType.PDF:
                    return center.CreatePDFFile(srcPath, OutputPath(center, srcPath, outPath, ".pdf"), layouts);
                case PublishFormatType.DXF:
                    return center.CreateDXFFile(srcPath, OutputPath(center, srcPath, outPath, ".dxf"), layouts);
                case PublishFormatType.STEP:
                    return center.CreateSTEPFile(srcPath, OutputPath(center, srcPath, outPath, ".stp"), layouts);
                default:
                    return new DWFGeneratorResult(DWFGeneratorStatusEnum.Failed);
            }
        }

        /// <summary> As above, for a design host of the given version and a model or a drawing. </summary>
        public static DWFGeneratorResult PublishToFormat(this DWFCreateCenter center, string srcPath, string outPath, PublishFormatType formatType, long hostVersion, SourceDocumentTypeEnum documentType)
        {
            return center.PublishToFormat(srcPath, outPath, formatType, (ArrayList)null);
        }

        public static DWFGeneratorResult CreateDWFFile(this DWFCreateCenter center, string srcPath, long hostVersion, SourceDocumentTypeEnum documentType)
        {
            return center.PublishToFormat(srcPath, null, PublishFormatType.DWF, (ArrayList)null);
        }

        public static DWFGeneratorResult CreateDWFFile(this DWFCreateCenter center, string srcPath, ArrayList views)
        {
            return center.PublishToFormat(srcPath, null, PublishFormatType.DWF, views);
        }

        private static string OutputPath(DWFCreateCenter center, string srcPath, string outPath, string extension)
        {
            if (outPath != null)
                return outPath;
            string folder = string.IsNullOrEmpty(center.WorkingFolder) ? Path.GetDirectoryName(srcPath) : center.WorkingFolder;
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Path.GetFileName(srcPath) + extension);
        }
    }
}
