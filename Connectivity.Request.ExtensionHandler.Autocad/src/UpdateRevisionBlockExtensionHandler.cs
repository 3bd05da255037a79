using System;
using System.Collections.Generic;
using System.IO;
using DWGDBXEngineWrapper;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Request.Document.Currency.ExtensionHandler;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    /// <summary>
    /// Registered for "dwg" files; the drawing is read and rewritten directly rather than through
    /// an owning application.
    /// </summary>
    [ExtensionHandler(new string[] { "dwg" }, FileOwner = FileOwner.External)]
    public class UpdateRevisionBlockExtensionHandler : IUpdateRevisionBlockExtensionHandler
    {
        static UpdateRevisionBlockExtensionHandler()
        {
            //this is only needed to make sure that static constructor and static functions that reference wrapped DLL get initialized and called
            //the ACADUtility is used to handle AutoCAD inpremnent DLL loading because it may be called outside of AutoCAD
            ACADUtility.HostApp();
        }
        #region IUpdateRevisionBlockExtensionHandler Members

        public bool CanUpdateRevisionBlock(RequestContext rContext)
        {
            return true;
        }

        // Requires the drawing to be checked out: the path is built from the checked-out folder,
        // and a missing file fails before anything is opened.
        public bool UpdateRevisionBlock(RequestContext rContext, IUpdateRTParameterProvider urbParameterProvider)
        {
            string fileFullPath = Path.Combine(urbParameterProvider.FileVersion.File.CheckedOutSpec, urbParameterProvider.FileVersion.Name);

            if (!File.Exists(fileFullPath))
                throw new Autodesk.DataManagement.Client.Framework.Internal.ClientException(Resource.SrcFileNotFound);

            //open the file
            IDwgDatabase dwgDb = null;
            try
            {
                dwgDb = ACADUtility.OpenDrawing(fileFullPath);

            }

            catch (System.Exception ex)
            {
                DataManagement.Common.Logging.Logger.LogError(ex, null);
                throw new Autodesk.DataManagement.Client.Framework.Internal.ClientException(Resource.UpdateRevisionBlockErrorFileReadError, ex);
            }
            // A null database with no exception is treated as a read failure so that the following
            // block never works on a null database.
            if (dwgDb == null) //just to make sure we open it. If dwgDb is null, most likely AutoCAD needs to be installed. If that is the case, you get an AutoCAD like not installed error
            {
                DataManagement.Common.Logging.Logger.LogError("dwgDb is still null after drawing file is opened.");
                throw new Autodesk.DataManagement.Client.Framework.Internal.ClientException(Resource.UpdateRevisionBlockErrorFileReadError);
            }
            try
            {
                List<string> colHeaders = new List<string>();
                List<Dictionary<string, string>> drawingRTValues = new List<Dictionary<string, string>>();
                // A false result means the drawing has no revision table, which ends the update
                // before any vault data is requested.
                bool getRTValuesResult = ACADUtility.GetRevisionBlock(dwgDb, colHeaders, drawingRTValues); 

                if (!getRTValuesResult)
                    throw UpdateRTInnerException.CreateNoRevTableException();

                List<Tuple<Dictionary<string, string>, bool>> allVersionValues = new List<Tuple<Dictionary<string, string>, bool>>();
                // Every row already in the drawing is passed with the flag set to true, so
                // existing rows are never offered back as new data.
                foreach (Dictionary<string, string> values in drawingRTValues)
                    allVersionValues.Add(Tuple.Create(values, true)); //make sure all data points set Exclude to true
                // A null parameter means the vault holds nothing newer than the drawing, which is
                // reported as up to date rather than as a failure.
                UpdateRTParameter updateRTParameter = urbParameterProvider.GetData(colHeaders, allVersionValues);

                if (updateRTParameter == null)
                    throw UpdateRTInnerException.CreateUpToDateException();

                //So far from query (VW) the Data list contains: 1)RTHeader 2)RTSubHeader(possete empty string) 3)Data
                //But ACADUtility.UpdateRevisionBlock expects the data to only contain data. So remove some
                updateRTParameter.Data.RemoveRange(0, updateRTParameter.VisibleRowStartIndex);

                ACADUtility.RevisionBlockUpdateResult updateResult;
                updateResult = ACADUtility.UpdateRevisionBlock(dwgDb, updateRTParameter.Identifiers, updateRTParameter.MappedColumnHeaders, updateRTParameter.Data);
                DataManagement.Common.Logging.Logger.LogInformation(string.Format(m_logFormat, "UpdateRevisionBlock", updateResult.ToString()));

                // Every non-success result becomes a specific exception so the caller can show a
                // distinct message. Only Success returns true; any other unlisted value returns
                // false.
                switch (updateResult)
                {
                    case ACADUtility.RevisionBlockUpdateResult.Success_NoUpdate:
                        throw UpdateRTInnerException.CreateUpToDateException();
                    case ACADUtility.RevisionBlockUpdateResult.Error_InitializationOutOfDate:
                    case ACADUtility.RevisionBlockUpdateResult.Error_NoRevTable:
                        throw UpdateRTInnerException.CreateNoRevTableException();
                    case ACADUtility.RevisionBlockUpdateResult.Error_NoIndentifyingColumn:
                        throw UpdateRTInnerException.CreateNoIdenfiyColumnInDrawingException();                    
                    case ACADUtility.RevisionBlockUpdateResult.Error_OpenDrawing:
                        throw new Autodesk.DataManagement.Client.Framework.Internal.ClientException(Resource.UpdateRevisionBlockErrorFileReadError);
                    case ACADUtility.RevisionBlockUpdateResult.Error_Failed:
                        throw new Autodesk.DataManagement.Client.Framework.Internal.ClientException(Resource.UnknownUpdateRevisionBlockError);
                    default:
                        return updateResult == ACADUtility.RevisionBlockUpdateResult.Success;
                }
            }
            finally
            {
                // The database is closed even when the update throws, so the checked-out file is
                // not left open.
                if (dwgDb != null)
                    dwgDb.Close();
            }
        }

        #endregion

        private string m_logFormat = "Connectivity.Request.ExtensionHandler.Autocad.Internal.UpdateRevisionBlockExtensionHandler.{0} | '{1}' ";
    }
}
