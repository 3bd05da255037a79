using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System;
using System.Diagnostics.CodeAnalysis;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties
{
    /// <summary>
    /// The data types of file properties
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public enum DataTypeEnum
    {
        Bool,
        Numeric,
        String,
        DateTime,
        Image,
        Boolean = Bool,
        Double = Numeric,
        Integer = Numeric,
        Date = DateTime,
        Binary = Image,
        // The names of the Office Open XML provider's SDK version (113).
        StringType = String,
        NumberType = Numeric,
        DateType = DateTime,
        BinaryType = Image,
        BooleanType = Bool,
        YesNo = Bool,
        Thumbnail = Image,
        Category = String,
        System = Numeric,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public enum ClassificationEnum
    {
        None,
        Standard,
        Custom,
        Default = None,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public enum ReadWriteEnum
    {
        None,
        Read,
        ReadAndWrite,
        ReadOnly = Read,
    }
}
