using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Connectivity.Proxies.Document.DocumentServiceProxy
{
    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void ActivateNumberingSchemesCompletedEventHandler(object sender, ActivateNumberingSchemesCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddComponentCustomPropertyDefinitionCompletedEventHandler(object sender, AddComponentCustomPropertyDefinitionCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddDesignVisualizationFileAttachmentCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddFileCompletedEventHandler(object sender, AddFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddFileNamingSchemeCompletedEventHandler(object sender, AddFileNamingSchemeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddFolderCompletedEventHandler(object sender, AddFolderCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddLabelCompletedEventHandler(object sender, AddLabelCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddNumberingSchemeCompletedEventHandler(object sender, AddNumberingSchemeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void AddUploadedFileCompletedEventHandler(object sender, AddUploadedFileCompletedEventArgs e);

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum AllowedMappingDirection
    {
        Read = 0,
        ReadAndWrite = 1,
        Write = 2,
        None = 3,
    }

    public enum AssociationRelationEnum
    {
        Children = 1,
        Parents = 2,
        All = 3,
    }

    [Serializable]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public enum AssociationType
    {
        Dependency = 0,
        Attachment = 1,
    }

    [Serializable]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public enum BOMStructureEnum
    {
        Normal = 0,
        Purchased = 1,
        Inseperable = 2,
        Phantom = 3,
        Reference = 4,
        DynamicPhantom = 5,
    }

    [Serializable]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public enum BOMStructureOverrideEnum
    {
        Default = 0,
        Normal = 1,
        Purchased = 2,
        Inseperable = 3,
        Phantom = 4,
        Reference = 5,
        DynamicPhantom = 6,
    }

    [Serializable]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    [Flags]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public enum BreakDesignVisualizationLinkCommandList
    {
        CategoryChange = 1,
        CopyDesign = 2,
        Checkin = 4,
        EditProperties = 8,
        LifeCycleDefinitionChange = 16,
        LifeCycleStateChange = 32,
        ModifyAttachments = 64,
        MoveFile = 128,
        MoveFolder = 256,
        RenameFile = 512,
        RenameFolder = 1024,
        Replace = 2048,
        RevisionSchemeChange = 4096,
        RevisionChange = 8192,
        SyncronizeProperties = 16384,
    }

    [Serializable]
    [Flags]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum CSPDefTypes
    {
        None = 1,
        File = 2,
        Component = 4,
        RefDes = 8,
        All = 16,
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void CheckinFileCompletedEventHandler(object sender, CheckinFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void CheckinUploadedFileCompletedEventHandler(object sender, CheckinUploadedFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void CheckoutFileCompletedEventHandler(object sender, CheckoutFileCompletedEventArgs e);

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum CheckoutFileOptions
    {
        Master = 0,
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum ComponentTypeEnum
    {
        Part = 0,
        Assembly = 1,
        Virtual = 2,
        Standard = 3,
    }

    [Serializable]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public enum DataType
    {
        String = 0,
        Numeric = 1,
        Bool = 2,
        DateTime = 3,
        Image = 4,
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeactivateNumberingSchemesCompletedEventHandler(object sender, DeactivateNumberingSchemesCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteComponentCustomPropertyDefinitionCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFileFromFolderCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFileFromFolderUnconditionalCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFileNamingSchemeCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFileVersionsByMasterIdsCompletedEventHandler(object sender, DeleteFileVersionsByMasterIdsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFileVersionsByMasterIdsUnconditionalCompletedEventHandler(object sender, DeleteFileVersionsByMasterIdsUnconditionalCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFileVersionsCompletedEventHandler(object sender, DeleteFileVersionsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFileVersionsUnconditionalCompletedEventHandler(object sender, DeleteFileVersionsUnconditionalCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFilesFromFolderCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFilesFromFolderUnconditionalCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFolderHierarchyCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteFolderHierarchyUnconditionalCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteLabelCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteNumberingSchemeCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DeleteNumberingSchemeUnconditionalCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum DesignVisualizationAttachmentStatus
    {
        None = 0,
        Syncronized = 1,
        NotSyncronized = 2,
        UserVerified = 3,
        Legacy = 4,
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DisablePropertyDefinitionsForBasicSearchCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DownloadFileCompletedEventHandler(object sender, DownloadFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void DownloadFilePartCompletedEventHandler(object sender, DownloadFilePartCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.4927")]
    public delegate void EnablePropertyDefinitionsForBasicSearchCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [Serializable]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public enum FieldType
    {
        FixedText = 0,
        FreeText = 1,
        Delimiter = 2,
        PredefinedList = 3,
        Autogenerated = 4,
        Complex = 5,
        WorkgroupLabel = 6,
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum FileAssociationTypeEnum
    {
        None = 0,
        Dependency = 1,
        Attachment = 2,
        All = 3,
    }

    [Serializable]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    public enum FileClassification
    {
        None = 0,
        DesignVisualization = 1,
        DesignDocument = 2,
        ConfigurationMember = 3,
        ConfigurationFactory = 4,
        ElectricalProject = 5,
        DesignSubstitute = 6,
        DesignRepresentation = 7,
        // A later member: a file that is an input of another (lifecycle state changes leave it out).
        Input = 8,
        // Later members: vault data, library and vault configuration files (the workspace sync results show their icons).
        VaultDataFile = 9,
        Library = 10,
        VaultConfigurationFile = 11,
        // A later member: a file attached to a visualization file.
        DesignVisualizationAttachment = 12,
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.4927")]
    [XmlType(Namespace = "http://AutodeskDM/Services/Document/1/25/2010/")]
    public enum FileHistoryTypeOptions
    {
        All = 0,
        Revision = 1,
        RevisionConsumable = 2,
        AllRevisionConsumable = 3,
        RevisionConsumableAndTip = 4,
        AllRevisionConsumableAndTip = 5,
    }
}
