/*
 * Builds DWF visualization files for a file version and uploads them, as a job-processor handler.
 * The constructor probes once for the engines that can do the work (Inventor or its Apprentice,
 * TruView, Revit, Navisworks) and caches a flag for each. CanProcess matches the job type,
 * ignoring case, against "Autodesk.Vault.DWF.Create" plus a file extension and answers with the
 * flag of the engine for that extension. Execute resolves the file version, checks restrictions,
 * creates the DWF and uploads it, logging each reason and returning Failure at the first step that
 * reports a problem.
 */
using System;

using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

using Connectivity.Application.VaultBase;
using Connectivity.Common.Vault.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Services.Document;
using Connectivity.Services.Job;
using Connectivity.Services;
using Autodesk.DataManagement.Client.Framework.Library;
using DWFGenerator;
using Resource = Connectivity.Explorer.JobHandlerBase.Resource;


namespace Connectivity.Explorer.JobHandlerDwfPublish
{
	public class DwfJobHandler : ActionJobHandlerBase
	{
		// members
		private bool m_InventorApprenticeAvailable;
		private bool m_TruViewInstalled;
		private bool m_RevitInstalled;
		private bool m_NavisworksInstalled;

		public DwfJobHandler()
		{
			// Probed only here, so a product installed after the handler is built is not seen
			// until a new instance is created.
			m_TruViewInstalled = IsTruViewInstalled();
			m_RevitInstalled = IsRevitInstalled();
			m_InventorApprenticeAvailable = IsApprenticeAvailable();
			m_NavisworksInstalled = IsNavisworksInstalled();
		}

		public override JobOutcome Execute(IJobProcessorServices context, IJob job)
		{
			base.Execute(context, job);
			var createDwf = new DwfCreateJob(job);

			JobOutcome outcome = JobOutcome.Success;
			UpdateView viewModelUpdateViews = null;
			try
			{
				// file
				FileVersion fileVersion;
				try
				{
					// Any lookup error is reported as an invalid id; the view model is still null
					// here, so the finally block has nothing to clean up.
					fileVersion = DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection, createDwf.FileVersionId).FileVersion;
				}
				catch (Exception)
				{
                    string message = String.Format(Resource.InvalidFileVersionId, createDwf.FileVersionId);
					context.Log(message, MessageType.kError);
					return JobOutcome.Failure;
				}

				// get Restriction State for the file
				viewModelUpdateViews = new UpdateView(fileVersion);
				// Initialize returns restriction reasons; a null or empty list means the file may
				// be processed, anything else logs every reason and fails the job.
				var rcList = viewModelUpdateViews.Initialize();

				// check item state
				if ((null != rcList) && (rcList.Count > 0))
				{
					foreach (var rc in rcList)
					{
						context.Log(rc.Reason, MessageType.kError);
					}
					return JobOutcome.Failure;
				}

				// bypass replication
				viewModelUpdateViews.MultiSiteSyncProvider = new DwfJobHandlerMultiSiteSyncProvider();

				// clear cache before job start
				PublishOptionsCache.ClearCache();

				// create Dwf				
				bool status;

				// The status out value is not read; only the returned list decides success, and
				// the same check repeats after the upload.
				rcList = viewModelUpdateViews.CreateDwf(out status);
				if ((null != rcList) && (rcList.Count > 0))
				{
					foreach (var rc in rcList)
					{
						context.Log(rc.Reason, MessageType.kError);
					}
					return JobOutcome.Failure;
				}

				// upload Dwf
				rcList = viewModelUpdateViews.UploadDwfs(out status);
				if ((null != rcList) && (rcList.Count > 0))
				{
					foreach (var rc in rcList)
					{
						context.Log(rc.Reason, MessageType.kError);
					}
					return JobOutcome.Failure;
				}

				// done
				outcome = JobOutcome.Success;
			}
			catch (Exception ex)
			{
				// log exception
				string msg = ExceptionParser.GetMessage(ex);
				if (msg.Equals(string.Empty))
				{
					string info = ex.ToString();
				}
				// The exception is logged with the parsed message, and the outcome returned after
				// the finally block is Failure.
				context.Log(ex, msg);

				// return result
				outcome = JobOutcome.Failure;
			}
			finally
			{
				// clean up
				if (null != viewModelUpdateViews)
				{
					// Runs on every exit once the view model exists, including the early Failure
					// returns inside the try block.
					viewModelUpdateViews.CleanUp(false);
				}
			}

			// done
			return outcome;
		}

		public override bool CanProcess(string jobType)
		{
			string jobTypeLower = jobType.ToLower();
			// The prefix is lowercased to match the lowered job type:
			// "AUTODESK.VAULT.DWF.CREATE.IPT" equals the prefix plus ".ipt" and returns the
			// Apprentice flag.
			string fileExtLower = "Autodesk.Vault.DWF.Create".ToLower();

			// supported by inventor
			if (jobTypeLower.Equals(fileExtLower + ".iam"))
			{
				return m_InventorApprenticeAvailable;
			}
			if (jobTypeLower.Equals(fileExtLower + ".ipt"))
			{
				return m_InventorApprenticeAvailable;
			}
			if (jobTypeLower.Equals(fileExtLower + ".ipn"))
			{
				return m_InventorApprenticeAvailable;
			}
			if (jobTypeLower.Equals(fileExtLower + ".idw"))
			{
				return m_InventorApprenticeAvailable;
			}
			if (jobTypeLower.Equals(fileExtLower + ".dwg"))
			{
				// DWG jobs depend on the Inventor or Apprentice flag, not on TruView.
				return m_InventorApprenticeAvailable;
			}

			// supported by truview
			if (jobTypeLower.Equals(fileExtLower + ".dxf"))
			{
				return m_TruViewInstalled;
			}

			// supported by revit
			if (jobTypeLower.Equals(fileExtLower + ".rvt"))
			{
				return m_RevitInstalled;
			}
			if (jobTypeLower.Equals(fileExtLower + ".rfa"))
			{
				return m_RevitInstalled;
			}
			if (jobTypeLower.Equals(fileExtLower + ".rte"))
			{
				return m_RevitInstalled;
			}

			// supported by Navisworks
			if (jobTypeLower.Equals(fileExtLower + ".nwd"))
			{
				return m_NavisworksInstalled;
			}
			if (jobTypeLower.Equals(fileExtLower + ".nwf"))
			{
				return m_NavisworksInstalled;
			}
			if (jobTypeLower.Equals(fileExtLower + ".nwc"))
			{
				return m_NavisworksInstalled;
			}
			if (jobTypeLower.Equals(fileExtLower + ".ifc"))
			{
				return m_NavisworksInstalled;
			}

			// Unlisted extensions, or the bare prefix with no extension, are never claimed.
			return false;
		}

		/// <summary>
		/// True when Inventor is registered; otherwise Apprentice counts as available only if it
		/// can be created and its InventorVersion read without an exception, and the using block
		/// disposes it either way.
		/// </summary>
		private bool IsApprenticeAvailable()
		{
			// inventor?
			if (IsInventorAvailable())
			{
				return true;
			}

			try
			{
				using (Connectivity.Request.Util.Apprentice.Apprentice apprentice = new Connectivity.Request.Util.Apprentice.Apprentice())
				{
					long temp = apprentice.InventorVersion;
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		private bool IsInventorAvailable()
		{
			try
			{
				return null != Type.GetTypeFromProgID("Inventor.Application");
			}
			catch (NotImplementedException)
			{
				// Mono has no COM activation and throws where .NET answers null for an unregistered ProgID.
				return false;
			}
		}

		private bool IsTruViewInstalled()
		{
			// Always true, so DXF jobs are always accepted.
			return true;
		}

		private bool IsRevitInstalled()
		{
			// dynamic static members via IOC
			var revitApp = Autodesk.Vault.EdmAddIn.Revit.ClassFactory.Resolve<Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.IRevitApplication>();
            // Only version 2024 is checked; any other installed Revit leaves the flag false.
            if (revitApp.IsInstalled(2024))
			{
				return true;
			}

			return false;
		}

		private bool IsNavisworksInstalled()
		{
			return NavisworksDWFEngine.IsNavisworksInstalled();
		}
		
		/// <summary>
		/// Adds nothing to AllowMultiSiteSyncProvider; Execute assigns an instance as the view
		/// model's sync provider.
		/// </summary>
		public class DwfJobHandlerMultiSiteSyncProvider : AllowMultiSiteSyncProvider
		{
			public DwfJobHandlerMultiSiteSyncProvider()
			{
			}
		}
	}
}
