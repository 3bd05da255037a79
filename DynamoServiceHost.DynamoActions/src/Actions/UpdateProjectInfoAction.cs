/*
 * Writes a set of project information values into a Revit file and persists them, either by
 * synchronizing with a server-hosted central model or by saving the file. Execute checks the path
 * and a non-empty string dictionary from the action context, then opens the document through the
 * injected wrapper. For a workshared document with a central server path, it reloads latest and
 * stops if the project information element is owned by another user or is not current with
 * central. The update runs in one transaction. Any failure rolls back a started transaction and
 * rethrows, and the document is closed without further saving in every case.
 */
using System.Collections.Generic;
using DynamoService;

using Autodesk.Revit.DB;

namespace DynamoServiceHost.DynamoActions.Actions
{
    public class UpdateProjectInfoAction : DynamoAction
    {
        private const string Param1Name = "revitFilePath";
        /// <summary>
        /// The value under this key is a string-to-string dictionary, handed unchanged to the
        /// wrapper's UpdateProjectInfo.
        /// </summary>
        private const string Param2Name = "projectInfoForWriteback";
        private IDynamoFuncWrapper m_dynamoFuncWrapper;

        internal UpdateProjectInfoAction(IRevitAppUtility revitAppUtility, IDynamoFuncWrapper dynamoFuncWrapper)
            : base(revitAppUtility)
        {
            m_dynamoFuncWrapper = dynamoFuncWrapper;
        }
        public override string GetDynamoActionName()
        {
            return "UpdateProjectInfoAction";
        }

        protected override Dictionary<string, System.Type> CreateArgumentMetaData()
        {
            return new Dictionary<string, System.Type>()
            {
                { Param1Name , typeof(string)},
                { Param2Name , typeof(Dictionary<string,string>)},
            };
        }

        public override bool Execute(Dictionary<string, object> actionContext)
        {
            object revitFilePathObj;
            if (!actionContext.TryGetValue(Param1Name, out revitFilePathObj)) { return false; }

            string revitFilePath;
            if (string.IsNullOrEmpty(revitFilePath = revitFilePathObj as string)) { return false; }

            var param2 = actionContext[Param2Name] as Dictionary<string,string>;

            // An empty dictionary is rejected with false instead of being treated as nothing to
            // do.
            if (param2 == null || param2.Count == 0) { return false; }

            using (Document doc = m_dynamoFuncWrapper.OpenDocument(revitFilePath))
            {
                using (Transaction t = new Transaction(doc))
                {
                    try
                    {
                        // This stays null for a document that is not workshared, which sends it
                        // down the plain Save path below.
                        ModelPath centralModelPath = null;
                        // check checkout state of the project info
                        if (doc.IsWorkshared)
                        {
                            centralModelPath = doc.GetWorksharingCentralModelPath();
                        }

                        // Only a central model with a non-empty CentralServerPath takes the
                        // reload, check and synchronize path. Any other central model falls
                        // through to doc.Save.
                        if (centralModelPath != null && !string.IsNullOrEmpty(centralModelPath.CentralServerPath))
                        {
                            using (ReloadLatestOptions options = new ReloadLatestOptions())
                            {
                                // Reloading first makes the checkout and update checks below
                                // reflect the current central state.
                                doc.ReloadLatest(options);
                            }

                            // Only the ProjectInformation element is checked, not the rest of the
                            // model.
                            if (WorksharingUtils.GetCheckoutStatus(doc, doc.ProjectInformation.Id) ==
                                CheckoutStatus.OwnedByOtherUser)
                            {
                                throw new DynamoServiceException(Resource.E_CENTRALOWNEDBYOTHERUSER);
                            }

                            if (WorksharingUtils.GetModelUpdatesStatus(doc, doc.ProjectInformation.Id) !=
                                ModelUpdatesStatus.CurrentWithCentral)
                            {
                                throw new DynamoServiceException(Resource.E_NOTCURRENTWITHCENTRAL);
                            }
                        }

                        // The transaction is given a unique name before Start, because this
                        // constructor sets none.
                        t.SetName(System.Guid.NewGuid().ToString());
                        t.Start();
                        m_dynamoFuncWrapper.UpdateProjectInfo(doc, param2);
                        // The commit must come before the synchronize or save, so that the change
                        // is included in what gets written.
                        t.Commit();

                        if (centralModelPath != null && !string.IsNullOrEmpty(centralModelPath.CentralServerPath))
                        {
                            TransactWithCentralOptions twco = new TransactWithCentralOptions();
                            SynchronizeWithCentralOptions swco = new SynchronizeWithCentralOptions();
                            // RelinquishOptions(true), together with SaveLocalAfter, gives up
                            // ownership after synchronizing and saves the local copy.
                            RelinquishOptions ro = new RelinquishOptions(true);
                            swco.SetRelinquishOptions(ro);
                            swco.SaveLocalAfter = true;
                            try
                            {
                                doc.SynchronizeWithCentral(twco, swco);
                            }
                            catch (System.Exception)
                            {
                                // Any failure to synchronize is replaced by this exception, and
                                // the original exception is not attached.
                                throw new DynamoServiceException(Resource.E_SYNCHWITHCENTRALERROR);
                            } 
                            finally
                            {
                                // These options are disposed whether or not the synchronize
                                // throws.
                                twco.Dispose();
                                ro.Dispose();
                                swco.Dispose();
                            }
                        }
                        else
                            doc.Save();
                    }
                    catch
                    {
                        // After Commit the status is no longer Started, so a failure during the
                        // synchronize or save does not attempt a rollback.
                        if (t.GetStatus() == TransactionStatus.Started)
                            t.RollBack();

                        // Rethrowing passes on the original exception unchanged, including the
                        // DynamoServiceException thrown above.
                        throw;
                    }

                    finally
                    {
                        // Close(false) saves nothing more, and it runs on success too, so the
                        // document is not left open.
                        doc.Close(false);
                    }
                }
            }

            // True is returned only after the save or synchronize has finished, since failures
            // surface as exceptions instead of false.
            return true;
        }
    }
}
