// Stand-in for the native drawing-engine wrapper DBXEngineWrapper: a file a drawing depends on (or
// the drawing itself, as the parent of its references), and the settings a dependency read takes.
using System;

namespace DBXEngineWrapper
{
    public class DependentFile : IDisposable
    {
        private readonly string m_refId;
        private readonly string m_sourcePath;
        private readonly string m_absolutePath;
        private readonly bool m_isOverlay;
        private string m_destinationPath;

        public DependentFile(string refId, string sourcePath, string absolutePath, bool isOverlay)
        {
            m_refId = refId;
            m_sourcePath = sourcePath;
            m_absolutePath = absolutePath;
            m_isOverlay = isOverlay;
            m_destinationPath = sourcePath;
        }

        public string GetRefId() => m_refId;
        public string GetSourcePath() => m_sourcePath;
        public string GetSavedPath() => m_sourcePath;
        public string GetAbsolutePath() => m_absolutePath;
        public string GetDestinationPath() => m_destinationPath;
        public bool GetIsOverlay() => m_isOverlay;

        /// <summary>Every stored reference can be repointed.</summary>
        public bool GetSupportRepath() => true;

        public void SetDestinationPath(string destinationPath)
        {
            m_destinationPath = destinationPath;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Which kinds of support files count as references; a plain drawing lists only its REF lines.</summary>
    public class DependencySettings
    {
        public DependencySettings(bool incFonts, bool incPlots, bool incPhotoMetric, bool incMaterialTexture, bool useStoredPaths, bool includeReferenceMetadata)
        {
        }
    }

    public class ErrorInfo
    {
        private readonly string m_refId;
        private readonly JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileState m_fileState;
        private readonly string m_errorMsg;

        public ErrorInfo(string refId, JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileState fileState, string errorMsg)
        {
            m_refId = refId;
            m_fileState = fileState;
            m_errorMsg = errorMsg;
        }

        public string GetRefId() => m_refId;
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileState GetFileState() => m_fileState;
        public string GetErrorMsg() => m_errorMsg;
    }
}
