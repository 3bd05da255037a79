namespace DWFGenerator.DWFLibrary.Utils
{
    public enum PublishModel
    {
        BasicDWFPublish,
        CompleteDWFPublish,
        CustomDWFPublish
    }

    /// <summary>The published file's format; as a number (the Revit helper's DwfType) 1 is DWF and any other DWFx.</summary>
    public enum DWFTypeEnum
    {
        DWF = 1,
        DWFx = 0
    }

    /// <summary>Facet quality of a 3D publish; its values are not read here.</summary>
    public enum Facet_Quality
    {
    }

    /// <summary>Quality of a drawing-host publish; its values are not read here.</summary>
    public enum ACAD_Quality
    {
    }

    /// <summary>What a drawing-host publish plots; its values are not read here.</summary>
    public enum WhatToPlotEnum
    {
    }

    /// <summary>Shade plot of a drawing-host publish; its values are not read here.</summary>
    public enum ShadePlotEnum
    {
    }

    /// <summary>Drawing orientation of a drawing-host publish; its values are not read here.</summary>
    public enum DrawingOrientationEnum
    {
    }

    public enum RevitImageQuality
    {
    }

    public enum RevitPaperFormat
    {
    }
}
