/*
 * Implements IShareViewProxy for the Shared Views feature: it manages SSO sign-in and caches the
 * user's token in AuthData, checks the feature entitlement, uploads a file to the simple-share
 * service behind a progress dialog, requests short share links and creates the
 * SharedViewsActivityControl that hosts the web panel. Uploads and entitlement checks first run
 * SSOLogin, which initialises SSO with OnLoginStatusChanged as its notifier and either reuses a
 * valid session or starts an interactive login. When SSO reports a login, OnLoginStatusChanged
 * refreshes AuthData, lets the panel's HostObject answer waiting page callbacks and raises
 * OnSSOLogin. Service clients are built per call through dependency injection and read the token
 * through GetOAuth2Token.
 */
using Autodesk.Connectivity.IDServicesWrapper;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.Http;
using Autodesk.Http.Fluent;
using Autodesk.Forge.SimpleShare.Client;
using Autodesk.Forge.SimpleShare.Client.Entities;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Common.Vault.Interfaces.ShareView;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Configuration;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using File = System.IO.File;
using LicenseManager = Autodesk.Connectivity.WebServices.LicenseManager;

namespace Autodesk.Connectivity.VaultConnect
{
	public class ShareViewProxy : IShareViewProxy
	{
		/// <summary>
		/// Per-upload state shared between UploadFile on the UI thread and UploadFileUsingSDK on
		/// the dialog's worker: the reporter to update, the token source that cancels the request,
		/// and the result slot read after the dialog closes.
		/// </summary>
		private class UploadThreadData
		{
			internal ICommonProgressReporter m_progressReporter;
			internal UploadFileResponse m_uploadFileResponse;
			internal CancellationTokenSource m_cancellationTokenSource = new CancellationTokenSource();

			public string InputFilePath
			{
				get;
			}

			internal UploadThreadData(string inputFilePath)
			{
				// Fails before any dialog is shown if the file does not exist.
				if (!File.Exists(inputFilePath))
				{
					throw new FileNotFoundException(inputFilePath);
				}
				InputFilePath = inputFilePath;
			}
		}

		private class UploadFileResponse : IUploadFileResponse
		{
			private readonly HttpStatusCode m_httpStatusCode;

			private readonly string m_UploadedFileURL;

			private readonly string m_UploadedFileID;

			private readonly string m_UploadedFileThumbnailURL;

			public StatusCode Status { get; set; }

			public ReasonCode Reason { get; set; }

			public HttpStatusCode HttpResponseCode { get; set; }

			public string UploadedFileURL => m_UploadedFileURL;

			public string UploadedFileID => m_UploadedFileID;
			
			public string UploadedFileThumbnailURL=>m_UploadedFileThumbnailURL;

			/// <summary>
			/// Defaults describe an unexpected error; the other constructors start from here and
			/// overwrite what they learn.
			/// </summary>
			public UploadFileResponse(StatusCode status = StatusCode.Error, ReasonCode reason = ReasonCode.UnexpectedError)
			{
				Status = status;
				Reason = reason;
				m_httpStatusCode = HttpStatusCode.OK;
			}

			/// <summary>
			/// A cancelled task type maps to Cancel, any other exception type to Error.
			/// </summary>
			public UploadFileResponse(Type exceptionType)
			  : this((exceptionType == typeof(TaskCanceledException)) ? StatusCode.Cancel : StatusCode.Error, ReasonCode.UnexpectedError)
			{
			}

			public UploadFileResponse(JsonResponse<UploadFileToSimpleShareResponse> response)
			  : this(StatusCode.Error, ReasonCode.UnexpectedError)
			{
				// An OK reply counts as success only if it carries a well-formed absolute viewer
				// URL; otherwise it becomes an error with no URL or ID. A non-OK reply keeps
				// whatever the body held but is marked as an error.
				if (response?.StatusCode == HttpStatusCode.OK)
				{
					if (string.IsNullOrEmpty(response?.Body?.viewerUrl) || !Uri.IsWellFormedUriString(response?.Body?.viewerUrl, UriKind.Absolute))
					{
						m_UploadedFileURL = null;
						m_UploadedFileID = null;
						Status = StatusCode.Error;
						Reason = ReasonCode.InvalidUsernameOrPassword;
					}
					else
					{
						m_UploadedFileURL = response?.Body?.viewerUrl;
						m_UploadedFileID = response?.Body?.shareItem?.ViewerId;
						m_UploadedFileThumbnailURL = response?.Body?.thumbnailUrl;
						Status = StatusCode.Success;
						m_httpStatusCode = response.StatusCode;
					}
					return;
				}
				m_UploadedFileURL = response?.Body?.viewerUrl;
				m_UploadedFileID = response?.Body?.shareItem?.ViewerId;
				m_UploadedFileThumbnailURL = response?.Body?.thumbnailUrl;
				Status = StatusCode.Error;
				Reason = ReasonCode.ExceptionInvalidLogin;
				m_httpStatusCode = response.StatusCode;
			}
		}

		private class TinyUrlResponse : ITinyUrlResponse
		{
			public StatusCode Status
			{
				get;
			}

			public string TinyUrl
			{
				get;
			}

			public TinyUrlResponse(StatusCode status = StatusCode.Error)
			{
				Status = status;
				TinyUrl = null;
			}

			public TinyUrlResponse(StringResponse response)
			  : this(StatusCode.Error)
			{
				// Success needs an OK reply whose body is itself a well-formed absolute URL; any
				// other reply leaves Status as Error and TinyUrl null.
				if (response?.StatusCode == System.Net.HttpStatusCode.OK)
				{
					if (string.IsNullOrEmpty(response?.Body) || !Uri.IsWellFormedUriString(response?.Body, UriKind.Absolute))
					{
						Status = StatusCode.Error;
						TinyUrl = null;
					}
					else
					{
						Status = StatusCode.Success;
						TinyUrl = response?.Body;
					}
				}
			}
		}

		private EndPointType m_endPointType;
		private EndPointInfo m_epInfo;
		private IDServicesManaged m_sso;
		private AuthData m_authData;
		private SharedViewsActivityControl m_sharedViewsControl;
		public static readonly string SharedViews_FeatureId = "svc0000086";

		/// <summary>
		/// Owner window handle passed to SSO initialisation; zero until SetApplicationHandle runs.
		/// </summary>
		private nint m_applicationHandle = IntPtr.Zero;
		/// <summary>
		/// Lazily fetches the shared IDServicesManaged instance on first use and reuses it
		/// afterwards.
		/// </summary>
		internal IDServicesManaged GetSsoService()
		{
			if (m_sso == null)
			{
				m_sso = IDServicesManaged.GetInstance();
			}
			return m_sso;
		}

		internal string SharedViewsPanelUri
		{
			get
			{
				// Builds the panel address from the environment's base address with trailing
				// slashes removed, followed by the UI culture, the color scheme and fixed product
				// values as query parameters; for example culture en-US with the dark theme gives
				// lang=en-US and scheme=dark-blue.
				string name = CultureInfo.CurrentUICulture.Name;
				return string.Format("{0}/?lang={1}&showCreate=false&scheme={2}&product={3}&version={4}", 
					m_epInfo.SharedViewsURI.AbsoluteUri.TrimEnd('/'),
					name, ColorTheme, "vault", "2024");
			}

		}

		/// <summary>
		/// Maps the dark application theme to dark-blue and every other theme to light.
		/// </summary>
		internal static String ColorTheme
		{
			get 
			{
				return Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.CurrentTheme 
					== Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.Theme.Dark 
					? "dark-blue" : "light";
			}
		}

		public ShareViewProxy()
		{
			// The environment decides the service addresses, the integer passed to SSO
			// initialisation and the lowercase ossEnv name sent with uploads.
			m_endPointType = EndpointConfiguration.GetEndpointType();
			m_epInfo = new EndPointInfo(m_endPointType);
			m_authData = new AuthData();
		}

		public ShareViewProxy(nint applicationHandle)
		  : this()
		{
			SetApplicationHandle(applicationHandle);
		}

		/// <summary>
		/// The check is on unless the UseEntitlementCheck setting is exactly 0; a missing setting
		/// or a failure reading configuration also leaves it on.
		/// </summary>
		public bool UseEntitlementCheck
		{
			get
			{
				try
				{
					string value = ConfigurationManager.AppSettings["UseEntitlementCheck"];
					if (value != "0")
					{
						return true;
					}
					return false;
				}
				catch
				{
					return true;
				}
			}
		}

		/// <summary>
		/// The new handle takes effect by re-initialising SSO right away.
		/// </summary>
		public void SetApplicationHandle(nint applicationHandle)
		{
			m_applicationHandle = applicationHandle;
			InitializeSSOService(OnLoginStatusChanged);

		}

		/// <summary>
		/// Returns true when a session exists with an unexpired token, or when SSOServicesLogIn
		/// returns true. A live session with a valid token only refreshes AuthData; an expired
		/// token or no session goes through SSOServicesLogIn, and the data is filled in later by
		/// OnLoginStatusChanged.
		/// </summary>
		public bool SSOLogin()
		{
			bool result = false;
			InitializeSSOService(OnLoginStatusChanged);
			if (GetSsoService().IsLoggedIn())
			{
				result = true;
				if (GetSsoService().IsOAuth2TokenExpired())
				{
					result = SSOServicesLogIn();
				}
				else
				{
					SetAuthData();
				}
			}
			else
			{
				result = SSOServicesLogIn();
			}
			return result;
		}

		internal bool SSOServicesLogIn()
		{
			Log("AdSSOServices.LogIn", null);
			return GetSsoService().LogIn();
		}

		/// <summary>
		/// Forwards to any OnLog subscribers; without subscribers nothing is logged.
		/// </summary>
		internal void Log(string operationName, string msg, bool isError=false)
		{
			this.OnLog?.Invoke(operationName, msg, isError);
		}

		public ServiceEntitlement GetServiceEntitlement()
		{
			Log("LicenseManager.GetServiceEntitlement", null);
			// Entitlement is queried only after SSOLogin succeeds; otherwise NotLoggedIn is
			// returned, which makes HostObject reload the panel.
			if (SSOLogin())
			{
				return LicenseManager.Instance.GetServiceEntitlement(SharedViews_FeatureId);
			}
			return ServiceEntitlement.NotLoggedIn;
		}

		public IUploadFileResponse UploadFile(string inputFilePath)
		{
			// A failed login is reported as Cancel rather than Error.
			if (!SSOLogin())
			{
				return new UploadFileResponse(StatusCode.Cancel, ReasonCode.UnexpectedError);
			}
			// Throws FileNotFoundException here, before the dialog opens, for a missing file.
			UploadThreadData uploadThreadData = new UploadThreadData(inputFilePath);
			using (CommonProgressDlg commonProgressDlg = new CommonProgressDlg(global::Connectivity.Common.Vault.Resource.ShareViewProgressTitle, string.Format(global::Connectivity.Common.Vault.Resource.ShareViewProcessing, Path.GetFileNameWithoutExtension(inputFilePath)), string.Empty, string.Format(global::Connectivity.Common.Vault.Resource.ShareViewPercentageProcessed, 0), false))
			{
				uploadThreadData.m_progressReporter = commonProgressDlg;
				commonProgressDlg.Argument = uploadThreadData;
				commonProgressDlg.AllowCancel = true;
				commonProgressDlg.DoWork += UploadFileUsingSDK;
				// The result is read only after ShowDialog returns; UploadFileUsingSDK writes it
				// into uploadThreadData.
				commonProgressDlg.ShowDialog();
				uploadThreadData.m_cancellationTokenSource.Dispose();
				return uploadThreadData.m_uploadFileResponse;
			}
		}

		public ITinyUrlResponse GetTinyUrl(string viewerID)
		{
			// Runs the async call on a pool thread and blocks for its result, so the caller gets a
			// synchronous answer.
			return Task.Run(async () =>  await GetTinyURLUsingSDK(viewerID)).Result;

		}
		
		private async Task<ITinyUrlResponse> GetTinyURLUsingSDK(string viewerID)
		{
			TinyUrlResponse tinyUrlResponse = null;
			var services = new ServiceCollection();
			// Unlike uploads, this uses its own options with a five-second timeout against the
			// same host.
			var options = new RestClientOptions
			{
				Host = new UriFragment
				{
					Scheme = m_epInfo.ForgeSimpleShareURI.Scheme,
					Host = m_epInfo.ForgeSimpleShareURI.Host,
					Port = m_epInfo.ForgeSimpleShareURI.Port
				},
				Timeout = TimeSpan.FromSeconds(5)
			};

			// The GetOAuth2Token method itself is passed, not the token value current at this
			// point.
			services.AddForgeSimpleShare(options, GetOAuth2Token);
			var serviceProvider = services.BuildServiceProvider();
			var client = serviceProvider.GetRequiredService<IForgeSimpleShareClient>();
			GetShareUrlRequest request = new GetShareUrlRequest();
			request.designShareId = viewerID;
			try
			{
				Log("GetShareUrl", null);
				StringResponse response = await client.GetShareUrl(request);
				tinyUrlResponse = new TinyUrlResponse(response);
			}
			catch (Exception ex)
			{
				// Any failure becomes an Error response and is logged.
				tinyUrlResponse = new TinyUrlResponse();
				Log("GetShareUrl",ex.Message,true);
			}
			return tinyUrlResponse;
		}
		
		private void UploadFileUsingSDK(object sender, DoWorkEventArgs e)
		{
			// Runs as the progress dialog's DoWork handler; the thread data arrives as the
			// dialog's Argument.
			var ThreadData = e.Argument as UploadThreadData;


			var services = new ServiceCollection();


			services.AddForgeSimpleShare(m_epInfo.RestOptions, GetOAuth2Token);
			var serviceProvider = services.BuildServiceProvider();
			var client = serviceProvider.GetRequiredService<IForgeSimpleShareClient>();

			// The environment name is lowercased for ossEnv; for EndPointType.Prod this gives
			// prod.
			UploadFileToSimpleShareRequest uploadRequest = new UploadFileToSimpleShareRequest()
			{
				filePath = ThreadData.InputFilePath,
				ossEnv = m_endPointType.ToString().ToLower(),
				OnUploadProgress = (s, ePro) =>
								{
									string Text2 = string.Format(global::Connectivity.Common.Vault.Resource.ShareViewPercentageProcessed, ePro.Progress);
									ThreadData.m_progressReporter.ReportProgress(ePro.Progress, ThreadData.m_progressReporter.DialogTitle, ThreadData.m_progressReporter.Text1, ThreadData.m_progressReporter.Text2, Text2);
									// Cancelling in the dialog is noticed only on the next
									// progress report, which then cancels the request's token.
									if (ThreadData.m_progressReporter.CancellationPending)
									{
										ThreadData.m_cancellationTokenSource.Cancel();
									}
									// Once progress reaches 100 the dialog no longer allows
									// cancelling.
									if (ePro.Progress == 100)
									{
										(ThreadData.m_progressReporter as CommonProgressDlg).AllowCancel = false;
									}
								}
			};

			try
			{
				Log("UploadFileToSimpleShare", null);
				Task<JsonResponse<UploadFileToSimpleShareResponse>> task = client.UploadFileToSimpleShare(uploadRequest, ThreadData.m_cancellationTokenSource.Token);
				// Blocks the worker until the upload finishes; Wait wraps failures in
				// AggregateException, so a cancelled upload reaches the general handler, where the
				// inner TaskCanceledException type maps to Cancel.
				task.Wait();
				var response = task.Result;
				ThreadData.m_uploadFileResponse = new UploadFileResponse(response);
			}
			catch (TaskCanceledException)
			{
				ThreadData.m_uploadFileResponse = new UploadFileResponse(StatusCode.Cancel, ReasonCode.UnexpectedError);
			}
			catch (Exception ex)
			{
				ThreadData.m_uploadFileResponse = new UploadFileResponse((ex.InnerException ?? ex).GetType());
				Log("UploadFileToSimpleShare",ex.Message, true);
			}
			finally
			{
				// The client is disposed on every path, including failure.
				client.Dispose();
			}
		}

		internal void InitializeSSOService(LoginStatusNotifier loginStatusChangedDelegate)
		{
			
			// The endpoint type's integer value selects the SSO environment; the delegate is the
			// notifier SSO calls on login changes.
			GetSsoService().Initialize((int)m_endPointType, m_applicationHandle, loginStatusChangedDelegate);
		}

		/// <summary>
		/// Returns the cached token only and does not contact SSO, so callers refresh it through
		/// SetAuthData or RefreshOAuth2Token first.
		/// </summary>
		internal string GetOAuth2Token()
		{
			return m_authData.OAuth2Token;
		}

		internal void RefreshOAuth2Token()
		{
			m_authData.OAuth2Token = GetSsoService().GetOAuth2AccessToken();
		}

		/// <summary>
		/// User info is fetched from SSO anew for each of the name, ID and email fields.
		/// </summary>
		internal void SetAuthData()
		{
			m_authData.OAuth2Token = GetSsoService().GetOAuth2AccessToken();
			m_authData.User = GetSsoService().GetUserInfo().Name;
			m_authData.ID = GetSsoService().GetUserInfo().Id;
			m_authData.IsLoginValid = GetSsoService().IsLoginValid();
			m_authData.Email = GetSsoService().GetUserInfo().Email;
		}

		public event EventHandler OnSSOLogin;

		public event LogHandler OnLog;

		internal void OnLoginStatusChanged(NotifierEventArgs args)
		{
			// Only a change into the logged-in state is acted on. AuthData is refreshed before the
			// HostObject sends the token to the page.
			if (GetSsoService().IsLoggedIn())
			{
				SetAuthData();
				m_sharedViewsControl?.HostObject?.OnLoginStatusChanged();
				OnSSOLogin?.Invoke(this, EventArgs.Empty);
			}
		}

		public UserControl GetSharedViewsControl()
		{
			// Created once on first request and reused; ReloadSharedViews and
			// DisplayErrorInSharedViewsPanel do nothing until it exists.
			if (m_sharedViewsControl == null)
				m_sharedViewsControl = new SharedViewsActivityControl(this);
			return m_sharedViewsControl;
		}

		public void ReloadSharedViews()
		{
			m_sharedViewsControl?.ReloadSharedViews(false);
		}

		public void DisplayErrorInSharedViewsPanel(SharedViewsErrorType errorType)
		{
			m_sharedViewsControl?.DisplayError(errorType);
		}
		private class ForgeUploadClass
		{
			public string viewerUrl { get; set; }
		}
		private class ForgeUploadSessionClass
		{
			public string id { get; set; }

			public string fileName { get; set; }

			public int status { get; set; }

			public string totalFileSize { get; set; }

			public string uploadedFileSize { get; set; }

			public string uploadedPercent { get; set; }

			public string translatingPercent { get; set; }

			public string viewerId { get; set; }

			public string userId { get; set; }

			public string userEmail { get; set; }

			public string lastModifiedDate { get; set; }

			public string source { get; set; }

			public string ossFileName { get; set; }

			public string accessToken { get; set; }

			public string ossBucket { get; set; }

			public string s3CheckSessionUrl { get; set; }

			public string pollTimeOutInSeconds { get; set; }

			public string pollGiveUpInSeconds { get; set; }

			public string uploadProgressUrl { get; set; }
		}
	}
}
