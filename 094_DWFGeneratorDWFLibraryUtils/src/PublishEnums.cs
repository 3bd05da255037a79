namespace DWFGenerator.DWFLibrary.Utils
{
    public enum PublishModel
    {
        BasicDWFPublish,
        CompleteDWFPublish,
        CustomDWFPublish
    }

    public enum DWFTypeEnum
    {
        DWF,
        DWFx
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
}
