/*
 * Publishes an Inventor file to a DWF-family format through the DWFGenerator singleton, setting
 * the local project file and the working folder before each publish. The project file record is
 * resolved lazily through Utilities and cached. PreDownloadHandler downloads the project and
 * updates its library paths from the dependents. FillLocalPathAndPathMapHandler adds the project
 * to the path map and records its local path in the resolution settings. Without a project,
 * publishing returns a restriction instead of output. The Inventor version is read once via
 * Apprentice and passed to the generator.
 */
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Shared.PublishHelper;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Services.Document;
using System.Collections.Generic;
using DWFGenerator;
using PublishFormatType = Connectivity.Request.Document.Currency.ExtensionHandler.PublishFormatType;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    public class InventorPublishHelper : BasePublishHelper
    {
        private FileOperationRecord m_projectFile = null;
        private readonly Utilities m_utilities = null;
        /// <summary>
        /// -1 marks the version as not yet read. It stays -1 after a failed probe, so the probe is
        /// tried again on the next read.
        /// </summary>
        private long m_inventorVersion = -1;

        public InventorPublishHelper(RequestContext context, FileVersion fileVersion)
            : base(context, fileVersion)
        {
            m_utilities = new Utilities(context);
        }

        #region Properties
        public override FileOperationRecord InventorProject
        {
            get
            {
                // Null means not yet resolved. If InitProjectFile returns null, the lookup is
                // repeated on every access.
                if (m_projectFile == null)
                    m_projectFile = m_utilities.InitProjectFile(m_context, m_fileVersion, -1);

                return m_projectFile;
            }
        }
        protected override CreateDwfFileResult PublishFormatInternal(string localFilePath, string workingDir, PublishFormatType formatType)
        {
            CreateDwfFileResult dwfFileResult = new CreateDwfFileResult();

            // A missing project is recorded as a restriction keyed by the file name, and no output
            // is generated.
            if (InventorProject == null)
            {
                dwfFileResult.Restrictions.Add(m_fileVersion.Name, Resource.noDefaultProjectFile);
                return dwfFileResult;
            }

            // The generator is a process-wide singleton, so ProjectFile and WorkingFolder are set
            // right before each publish and replace whatever an earlier publish left.
            DWFGenerator.DWFCreateCenter.Instance.ProjectFile = InventorProject.LocalPath;
            DWFGenerator.DWFCreateCenter.Instance.WorkingFolder = workingDir;
            // The format type is mapped to the generator's enum, and the document type is chosen
            // from the file name's extension.
            dwfFileResult.DwfGeneratorResult = DWFGenerator.DWFCreateCenter.Instance.PublishToFormat(localFilePath, null, PublishFormatTypeExtensions.ConvertToDWFGeneratorFormatType(formatType), InventorVersion, GetDocumentType(m_context, m_fileVersion));

            return dwfFileResult;
        }

        protected override void PreDownloadHandler()
        {
            if (InventorProject != null)
            {
                FileResolutionSettings resolveSettings = new FileResolutionSettings();
                resolveSettings.IgnoreResolve = true;
                // The project is downloaded without resolving references, and then its library
                // paths are updated against the dependents list.
                m_downloadUtils.DownloadFile(InventorProject, resolveSettings);
                m_utilities.UpdateProjectLibraryPaths(m_context, InventorProject, m_dependents);
            }
        }

        protected override void FillLocalPathAndPathMapHandler(FileResolutionSettings resolveSettings, string downloadPath)
        {
            // The base mapping runs first. The project is then mapped on its own, and its local
            // path is stored so that resolution uses this project.
            base.FillLocalPathAndPathMapHandler(resolveSettings, downloadPath);

            if (InventorProject != null)
            {
                UpdateViewHelper.FillLocalPathAndPathMap(m_context, new List<FileOperationRecord>() { InventorProject }, resolveSettings, downloadPath);
                resolveSettings.InventorProjectFilePath = InventorProject.LocalPath;
            }
        }
        private long InventorVersion
        {
            get
            {
                if (m_inventorVersion == -1)
                {
                    try
                    {
                        using (Apprentice newApprentice = new Apprentice())
                        {
                            // A short-lived Apprentice supplies the version. Any failure is
                            // swallowed and leaves -1, which is then what the generator receives.
                            m_inventorVersion = newApprentice.InventorVersion;
                        }
                    }
                    catch { }
                }
                return m_inventorVersion;
            }
        }
        #endregion

        #region Methods
        private static DWFGenerator.SourceDocumentTypeEnum GetDocumentType(RequestContext rContext, FileVersion fv)
        {
            // Example: plan.idw or sheet.dwg yield Drawing, while bracket.ipt or frame.iam fall
            // through to Model.
            string[] extensions = { ".dwg", ".idw" };
            if (new Common.Internal.Utils.FileUtils(rContext).HasExtension(fv.Name, extensions))
            {
                return DWFGenerator.SourceDocumentTypeEnum.Drawing;
            }
            else
            {
                return DWFGenerator.SourceDocumentTypeEnum.Model;
            }
        }
        #endregion
    }
}
