/*
 * Updates the revision block of an Inventor drawing through the Inventor service, taking the new
 * row data from the caller's parameter provider. UpdateRevisionBlock locates the checked-out local
 * copy and hands it to the service together with an UpdateRevisionBlockParameterProvider adapter.
 * It then turns the known failure statuses into exceptions. When asked, the adapter passes the
 * block's existing headers and rows to the wrapped provider and returns its mapped headers,
 * identifiers, data and first visible row index as an UpdateContext.
 */
using System.IO;

using Connectivity.Request.Runtime;
using Connectivity.Request.Document.Services;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using InventorServiceWrapper;
using InventorEntity = InventorServiceWrapper.RevisionBlock;
using DocxEntity = Connectivity.Request.Document.Currency.ExtensionHandler;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    /// <summary>
    /// Revision block extension handler.
    /// </summary>
    [ExtensionHandler(new[] { "idw", "designdocument" }, FileOwner = FileOwner.Third_Party)]
    public class UpdateRevisionBlockExtensionHandler : IUpdateRevisionBlockExtensionHandler
    {
        #region public methods

        /// <summary>
        /// Can update revision block
        /// </summary>
        public bool CanUpdateRevisionBlock(RequestContext rContext)
        {
            return true;
        }
        /// <summary>
        /// UpdateRevisionBlock
        /// </summary>
        public bool UpdateRevisionBlock(RequestContext rContext, IUpdateRTParameterProvider urbParameterProvider)
        {
            // The local copy is expected at the file's checked-out location under its version
            // name; if no file is there, false is returned without calling the service.
            string localFilePath = Path.Combine(urbParameterProvider.FileVersion.File.CheckedOutSpec, urbParameterProvider.FileVersion.Name);
            if (!System.IO.File.Exists(localFilePath))
            {                
                return false;
            }

            InventorEntity.BlockStatus updateStatus =
                InventorServiceFactory.GetInventorService().UpdateRevisionBlock(
                localFilePath,
                new UpdateRevisionBlockParameterProvider(urbParameterProvider));

            // Four statuses raise their matching UpdateRTInnerException; for any other status the
            // method returns true only on Success.
            switch(updateStatus)
            {
                case InventorEntity.BlockStatus.NoRevisionBlock:
                    throw DocxEntity.UpdateRTInnerException.CreateNoRevTableException();
                case InventorEntity.BlockStatus.NoOutSideSheet:
                    throw DocxEntity.UpdateRTInnerException.CreateNoSheetException();
                case InventorEntity.BlockStatus.BlockUpToDate:
                    throw DocxEntity.UpdateRTInnerException.CreateUpToDateException();
                case InventorEntity.BlockStatus.NoIdenfiyColumn:
                    throw DocxEntity.UpdateRTInnerException.CreateNoIdenfiyColumnInDrawingException();
            }

            return (updateStatus == InventorEntity.BlockStatus.Success);
        }

        #endregion
    }

    public class UpdateRevisionBlockParameterProvider : InventorEntity.IUpdateRevisionBlockParameterProvider
    {
        private IUpdateRTParameterProvider m_provider;

        public UpdateRevisionBlockParameterProvider(IUpdateRTParameterProvider provider)
        {
            m_provider = provider;
        }

        public InventorEntity.UpdateContext GetUpdateContext(InventorEntity.IBlock existingData)
        {
            // The wrapped provider receives the block's current headers and rows; a null answer
            // from it is passed on as a null context.
            UpdateRTParameter datum = m_provider.GetData(existingData.ColumnHeaders, existingData.Rows);

            if (datum == null)
            {
                return null;
            }

            return new InventorEntity.UpdateContext(datum.MappedColumnHeaders, 
                datum.Identifiers, datum.Data, datum.VisibleRowStartIndex);
        }
    }
}
