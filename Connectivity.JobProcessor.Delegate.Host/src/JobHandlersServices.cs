/*
 * Runs job handlers in the service host for the client Request classes. The single service
 * instance tells every handler about startup when it is built, then passes wake, sleep and
 * shutdown to the same handlers, each in its own try so one failing handler does not stop the
 * rest. ExecuteJobHanlder resolves one handler per job, logs into Vault with the caller's
 * credentials, runs the handler and reports the outcome, errors and retry permission in a
 * JobHandlersServicesResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.JobHandlers.Services.Objects;
using Connectivity.JobHandlers.Services.Utils;
using Connectivity.Services.Inventor;
using InventorServiceWrapper;

namespace Connectivity.JobHandlers.Services
{
	/// <summary>
	/// InstanceContextMode.Single makes WCF use one object for every call, so the startup
	/// notification in the constructor runs once rather than per request.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public sealed class JobHandlersServices : IJobHandlersServices
	{
		public JobHandlersServices()
		{
			foreach (IJobHandler jobHandler in JobHandlerManager.Instance.JobHandlers)
			{
				try
				{
					jobHandler.OnJobProcessorStartup(new ServiceJobProcessorServices());
				}
				catch (Exception exception)
				{
					LogHelper.Log(exception);
				}
			}
		}

		/// <summary>
		/// The returned object is a reference that the finally block fills, so its values reach the
		/// caller even though the return statements run first. A lookup that throws gives Result
		/// false with one error. A null handler gives the defaults: Result false, Errors null,
		/// AllowRetry true.
		/// </summary>
		public JobHandlersServicesResult ExecuteJobHanlder(string jobType, long id, string vaultName, Dictionary<string, string> parms, string description, int priority, string username, string password, string server, AuthenticationFlags authType, IntPtr handle)
		{
			Job job = new Job(jobType, id, vaultName, parms, description, priority);
			JobHandlersServicesResult jobHandlersServicesResult = new JobHandlersServicesResult();
			IJobHandler jobHandler = null;
			try
			{
				jobHandler = JobHandlerManager.Instance.GetHandler(job);
			}
			catch (Exception exception)
			{
				string errorMessage = "There are no available job handlers.";
				jobHandlersServicesResult.Errors = new string[1];
				jobHandlersServicesResult.Errors[0] = errorMessage;
				jobHandlersServicesResult.Result = false;
				LogHelper.Log(exception, errorMessage);
			}
			if (jobHandler == null)
			{
				return jobHandlersServicesResult;
			}
			// Holds the Vault connection, the errors and the retry flag for this job, and is
			// disposed only after the finally block has copied them out.
			using (ServiceJobProcessorServices serviceJobProcessorServices = new ServiceJobProcessorServices(job))
			{
				JobOutcome result = JobOutcome.Success;
				try
				{
					LogHelper.Log("------------------------------------", MessageType.eInformation);
					LogHelper.Log(string.Format(Resource.LogMessage, "", id, jobType), MessageType.eInformation);
					// Login happens per job, so a login failure goes to the catch below and is
					// reported like a handler failure.
					Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection = JobHelper.LoginToVault(username, password, vaultName, server, authType, handle);
					serviceJobProcessorServices.Connection = connection;
					result = jobHandler.Execute(serviceJobProcessorServices, job);
					return jobHandlersServicesResult;
				}
				catch (Exception ex)
				{
					try
					{
						result = JobOutcome.Failure;
						// AllowRetry stays true unless the exception is a JobFrameworkException
						// that forbids retry.
						string errorMessage = JobHelper.ParseExceptionErrorMessage(ex, out var allowRetry);
						serviceJobProcessorServices.AllowRetry = allowRetry;
						// The inner try stops a failure in parsing or logging from escaping, and
						// the finally block still completes the result.
						serviceJobProcessorServices.Log(ex, errorMessage);
						return jobHandlersServicesResult;
					}
					catch (Exception)
					{
						return jobHandlersServicesResult;
					}
				}
				finally
				{
					try
					{
						jobHandlersServicesResult.Errors = serviceJobProcessorServices.Errors.ToArray();
						// Result is true only when the outcome is JobOutcome.Success, and any
						// exception while filling these fields is swallowed.
						jobHandlersServicesResult.Result = result == JobOutcome.Success;
						jobHandlersServicesResult.AllowRetry = serviceJobProcessorServices.AllowRetry;
						LogHelper.Log($"{job.Description} | {result}", MessageType.eInformation);
						LogHelper.Log(Resource.endLogMessage, MessageType.eInformation);
						LogHelper.Log("------------------------------------", MessageType.eInformation);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// An exception from the manager gives an empty array instead of a fault.
		/// </summary>
		public string[] GetEnabledJobTypes()
		{
			List<string> list = new List<string>();
			try
			{
				list = JobHandlerManager.Instance.EnabledJobTypes;
			}
			catch (Exception exception)
			{
				LogHelper.Log(exception, "Cannot get enabled job types.");
			}
			return list.ToArray();
		}

		/// <summary>
		/// Handlers are told about shutdown first. The Inventor service is released only if the
		/// factory created one, and both releases share one try, so a failed Inventor release skips
		/// the DWF generator release.
		/// </summary>
		public void ReleaseHanlderComObject()
		{
			foreach (IJobHandler jobHandler in JobHandlerManager.Instance.JobHandlers)
			{
				try
				{
					jobHandler.OnJobProcessorShutdown(new ServiceJobProcessorServices());
				}
				catch (Exception exception)
				{
					LogHelper.Log(exception);
				}
			}
			try
			{
				if (InventorServiceFactory.HasCreated)
				{
					((IInventorApplication)InventorServiceFactory.GetInventorService()).Release();
				}
				UpdateViewContextExtensions.ReleaseDwfGenerator();
			}
			catch (Exception exception2)
			{
				LogHelper.Log(exception2, "Cannot release hanlder COM object.");
			}
		}

		/// <summary>
		/// A null mapping list gives an empty array. An exception partway through still returns the
		/// entries copied before it.
		/// </summary>
		public CapabilitiesMappingData[] GetCapabilitiesMapping()
		{
			List<CapabilitiesMappingData> list = new List<CapabilitiesMappingData>();
			try
			{
				if (JobHandlerManager.Instance.HandlerMappings != null)
				{
					foreach (HandlerMapping handlerMapping in JobHandlerManager.Instance.HandlerMappings)
					{
						CapabilitiesMappingData capabilitiesMappingData = new CapabilitiesMappingData();
						capabilitiesMappingData.Enabled = handlerMapping.Enabled;
						capabilitiesMappingData.JobType = handlerMapping.JobType;
						list.Add(capabilitiesMappingData);
					}
				}
			}
			catch (Exception exception)
			{
				LogHelper.Log(exception, "Cannot get capabilities mapping");
			}
			return list.ToArray();
		}

		/// <summary>
		/// Answers the ping that CommonServiceRequest.Execute polls before it sends a real request.
		/// </summary>
		public bool IsAvailable()
		{
			return true;
		}

		public void NotifyWake()
		{
			foreach (IJobHandler jobHandler in JobHandlerManager.Instance.JobHandlers)
			{
				try
				{
					jobHandler.OnJobProcessorWake(new ServiceJobProcessorServices());
				}
				catch (Exception exception)
				{
					LogHelper.Log(exception);
				}
			}
		}

		public void NotifySleep()
		{
			foreach (IJobHandler jobHandler in JobHandlerManager.Instance.JobHandlers)
			{
				try
				{
					jobHandler.OnJobProcessorSleep(new ServiceJobProcessorServices());
				}
				catch (Exception exception)
				{
					LogHelper.Log(exception);
				}
			}
		}
	}
}
