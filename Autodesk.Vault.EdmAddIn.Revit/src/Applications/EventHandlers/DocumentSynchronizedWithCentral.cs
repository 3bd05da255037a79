/*
 * Uploads the local copy of a workshared Revit model to Vault after a successful synchronize with
 * central, then refreshes ribbon buttons. Handler exits early when not signed in or when no
 * trigger is set, the triggers being auto check-in, the one-shot SyncAction flag and hourly
 * upload. It also exits when the sync did not succeed, or, for the hourly trigger alone, when too
 * little time has passed. Otherwise it saves through the common save helper and clears the
 * one-shot flag unless auto check-in is on.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    internal class DocumentSynchronizedWithCentral
    {
        public void Handler(object sender, DocumentSynchronizedWithCentralEventArgs dswcEventArgs)
        {
            try
            {
                var optionsDao = ClassFactory.Resolve<IAppPreferences>();

                Logger.LogInformation($"Executing DocumentSynchronizedWithCentral.Handler");
                if (Autodesk.Vault.EdmAddIn.Revit.Commands.VaultCommand.IsSignedIn() == false)
                {
                    return;
                }

                var document = dswcEventArgs.Document;

                Logger.LogInformation($"Before ApplicationOptionsAutomaticallyCheckInAfterSyncToCentral test...");
                // Any one of the three options is enough to go on; with all of them false the
                // event is ignored.
                if (!(optionsDao.AutomaticallyCheckInAfterSyncToCentral 
                    || Application.Instance.SyncAction 
                    || optionsDao.UploadEveryNHoursOnSync))
                {
                    return;
                }

                Logger.LogInformation($"After ApplicationOptionsAutomaticallyCheckInAfterSyncToCentral test...");

                // A failed or cancelled sync stops here, before any Vault lookup or upload.
                if (dswcEventArgs.Status != RevitAPIEventStatus.Succeeded) return;

                var workshareCentalPath = document.GetWorksharingCentralModelPath();
                // This visible form of the central path is the key for the Vault check-in date
                // lookup below.
                var central_fullname = ClassFactory.Resolve<IRevitPath>().GetVisiblePath(workshareCentalPath);

                // optional time based sync trigger
                if (!optionsDao.AutomaticallyCheckInAfterSyncToCentral
                    && !Application.Instance.SyncAction
                    && optionsDao.UploadEveryNHoursOnSync)
                {
                    // The hourly gate applies only when neither other trigger is on. Example: with
                    // 4 hours configured and the last check-in 3.5 hours ago, TotalHours is 3.5,
                    // below 4, so the handler returns; at 5 hours it uploads.
                    var hours = optionsDao.UploadEveryNHoursOnSyncHours;
                    var timeLastModified = ClassFactory.Resolve<IVaultFile>().GetCheckInUTCDateByLocalFilePath(central_fullname);
                    var timenow = DateTime.Now.ToUniversalTime();
                    var sincelastmodified = new TimeSpan(timenow.Ticks - timeLastModified.Ticks);
                    if (sincelastmodified.TotalHours < hours) return;
                }


                Logger.LogInformation($"DocumentSynchronizedWithCentral.Handler document.PathName: {document.PathName}");

                //For the current workshare, the keepNonWorksharedFileCheckOut is false anyway.

                string central_fullname_inner = central_fullname;
                string workshareLocalPathName = document.PathName;


                Logger.LogInformation($"centralFullname = {central_fullname_inner}");
                Logger.LogInformation($"workshareLocalPathName = {workshareLocalPathName}");

                Logger.LogInformation($"Sending local workshare to Vault");

                var fileAfterSaved = ClassFactory.Resolve<ICommonFileSaveHelper>().SaveFileToVault(document, false);

                // A null result means nothing was saved, so the flag and the buttons keep their
                // state.
                if (fileAfterSaved == null) return;

                if (!optionsDao.AutomaticallyCheckInAfterSyncToCentral)
                {
                    // SyncAction is a one-shot request: after an upload not driven by auto
                    // check-in it is reset, and the toggle is shown off but still enabled.
                    Application.Instance.SyncAction = false;
                    ClassFactory.Resolve<ISyncToggleBiz>().UpdateSyncButton(false, Application.Instance.RevitApp, true);
                }

                ClassFactory.Resolve<ILifecycleBiz>().UpdateLifecycleButtons(document);
            }
            catch (Exception ex)
            {
                // The full exception text is logged before the exception leaves the event handler.
                Logger.LogInformation($"Sync Failed:\n{ex.ToString()}\n");
                throw ex; //Conflict occurs

            }
        }
    }
}
