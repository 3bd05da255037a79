/*
 * Wraps the document service's label operations for callers that go through
 * LabelServices.Instance. Each method first calls BeginCall on the shared CommonProxyInfo. It then
 * calls the static DocumentServiceMethods with that object's SecurityContext and turns the proxy
 * results into wrapper objects. Null arrays from the service become empty lists.
 */
using Connectivity.Common;
using Connectivity.Proxies.Document;
using Connectivity.Proxies.Document.DocumentServiceProxy;
using Connectivity.Proxies.Utils;
using System.Collections.Generic;

namespace Connectivity.Services.Document
{

	public class Labels
	{
		/// <summary>
		/// Shared with LabelServices, which builds a new Labels object after the security context
		/// changes.
		/// </summary>
		private CommonProxyInfo m_proxyInfo;

		//Use LabelServices.Instance
		public Labels(CommonProxyInfo proxyInfo)
		{
			m_proxyInfo = proxyInfo;
		}

		//Returns a list of FilePath objects
		public List<Services.Document.FilePath> GetFiles(long labelId)
		{
			// Runs before SecurityContext is read for the service call, as in every method of this
			// class.
			m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
			FileFolder[] filesByLabelIds = DocumentServiceMethods.GetFileFoldersByLabelId(m_proxyInfo.SecurityContext, labelId);

			List<FilePath> labelFilesPaths = new List<FilePath>();
			if (filesByLabelIds != null)
			{
				foreach (Connectivity.Proxies.Document.DocumentServiceProxy.FileFolder fileBase in filesByLabelIds)
					labelFilesPaths.Add(new FilePath(fileBase));
			}

			return labelFilesPaths;
		}

		public void DeleteLabel(long labelId)
		{
			m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
			DocumentServiceMethods.DeleteLabel(m_proxyInfo.SecurityContext, labelId);
		}

		/// <summary>
		///  Return a list of Label objects
		/// </summary>
		public List<Label> GetAllLabels()
		{
			m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
			Connectivity.Proxies.Document.DocumentServiceProxy.Label[] labels = DocumentServiceMethods.GetAllLabels(m_proxyInfo.SecurityContext);
			List<Label> labelObjects = new List<Label>();
			if (labels != null)
			{
				foreach (Connectivity.Proxies.Document.DocumentServiceProxy.Label labelProxy in labels)
				{
					labelObjects.Add(new Label(labelProxy));
				}
			}
			return labelObjects;
		}

		public Label AddLabel(Folder folder, string labelName, string labelComment)
		{
			m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
			// folder must not be null, because its Id is read for the call.
			Connectivity.Proxies.Document.DocumentServiceProxy.Label labelProxy = DocumentServiceMethods.AddLabel(m_proxyInfo.SecurityContext,
				folder.Id, labelName, labelComment);

			return new Label(labelProxy);
		}

		public Label GetLabelByName(string labelName)
		{
			m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
			Connectivity.Proxies.Document.DocumentServiceProxy.Label labelProxy = DocumentServiceMethods.FindLabelByName(m_proxyInfo.SecurityContext, labelName);

			// The service signals no match with an Id of -1 rather than with null, and this method
			// turns that into null.
			if (labelProxy.Id == -1)
				return null;

			return new Label(labelProxy);
		}

		public Label UpdateLabel(Label label, string newName, string newComment)
		{
			m_proxyInfo.BeginCall(null, System.EventArgs.Empty);
			Connectivity.Proxies.Document.DocumentServiceProxy.Label serverLabel = DocumentServiceMethods.UpdateLabel(m_proxyInfo.SecurityContext, label.Id, newName, newComment);
			// Refreshes the caller's Label in place from the server copy and returns that same
			// instance, so other references to it see the new name and comment.
			label.ResetServerState(serverLabel);
			return label;
		}
	}
}
