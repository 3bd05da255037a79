/*
 * Turns Desktop Connector API failures into ConnectedDriveException objects that carry a message,
 * a detail or question text, a title and an optional help link for display. TranslateException
 * picks the resources by exception type, and ValidatePermanentIdResults throws when any
 * permanent-id lookup failed. The properties IsNotInstalledException and IsNotRunningException
 * look at the wrapped inner exception, so they only report true when the original API exception
 * was passed in as inner.
 */
using Autodesk.DesktopConnector.API;
using Connectivity.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.ConnectedDrive
{
	public class ConnectedDriveException : Exception
	{
		public readonly string Detail;
		public readonly string Title;
		public readonly string LinkLabel;
		public readonly string Link;
		public readonly bool RedirectToHelpGUID;

		/// <summary>
		/// The checks run in order and the first type that matches wins; both update-required
		/// variants share one set of resources, and any other exception falls through to the
		/// generic API message at the end.
		/// </summary>
		public static ConnectedDriveException TranslateException(ApiException ex)
		{
			if (ex is DesktopConnectorNotInstalledException)
				return new ConnectedDriveException(Resource.AutodeskDesktopConnectorNotInstalledExMessage,
					ex,
					Resource.AutodeskDesktopConnectorNotInstalledExQuestion,
					Resource.AutodeskDesktopConnectorNotInstalledExTitle,
					Resource.AutodeskDesktopConnectorNotInstalledExLink);

			if (ex is DesktopConnectorNotRunningException)
				return new ConnectedDriveException(Resource.AutodeskDesktopConnectorNotRunningExMessage,
					ex,
					Resource.AutodeskDesktopConnectorNotRunningExQuestion,
					Resource.AutodeskDesktopConnectorNotRunningExTitle,
					Resource.AutodeskDesktopConnectorNotRunningExLink);

			if (ex is DesktopConnectorRequiresUpdateException || ex is DesktopConnectorForcedUpdateException)
				return new ConnectedDriveException(Resource.AutodeskDesktopConnectorRequiresUpdateExMessage, 
					ex,
					Resource.AutodeskDesktopConnectorRequiresUpdateExQuestion,
					Resource.AutodeskDesktopConnectorRequiresUpdateExTitle,
					Resource.AutodeskDesktopConnectorRequiresUpdateExLink);

			if (ex is DesktopConnectorApiRequiresUpdateException)
			{
				// The product name falls back to an empty string when there is no CommonApp
				// instance or it has no name, so the format calls still succeed.
				string productName = CommonApp.Instance?.ProductName ?? string.Empty;
				return new ConnectedDriveException(
					string.Format(Resource.AutodeskDesktopConnectorAPIRequiresUpdateExMessage, productName),
					ex,
					string.Format(Resource.AutodeskDesktopConnectorAPIRequiresUpdateExQuestion, productName),
					string.Format(Resource.AutodeskDesktopConnectorAPIRequiresUpdateExTitle, productName),
					Resource.AutodeskDesktopConnectorAPIRequiresUpdateExLink);
			}
			// Expected API errors keep their own message and get an empty detail, unlike the other
			// cases, which replace the message with a resource string.
			if (ex is ApiExpectedException)
			{
				return new ConnectedDriveException(ex.Message, ex,
					string.Empty,
					Resource.AutodeskDesktopConnectorAPIExTitle,
					Resource.AutodeskDesktopConnectorAPIExLink);
			}

			return new ConnectedDriveException(Resource.AutodeskDesktopConnectorAPIExMessage,
				ex,
				Resource.AutodeskDesktopConnectorAPIExQuestion,
				Resource.AutodeskDesktopConnectorAPIExTitle,
				Resource.AutodeskDesktopConnectorAPIExLink);
		}

		public static void ValidatePermanentIdResults(IEnumerable<ItemIdToPermanentIdResult> results, IEnumerable<Item> items)
		{
			// This returns without throwing when every result is Success and has a permanent id,
			// including when there are no results at all.
			if (!results.Where(r => r.Result != Result.Success || r.PermanentId == null).ToArray().Any())
				return;

			// Each result is paired with each item whose id matches, so the detail lists every
			// matched result, successful ones too, one per line as "relative path (result)".
			var resultDescriptions = results.SelectMany(
				r => items,
				(r, i) => new { r, i }).Where(d => d.r.ItemId == d.i.Id.ItemId_).Select(
					d => string.Format("{0} ({1})", d.i.RelativePath, d.r.Result));

			// No link is passed here, so both Link and LinkLabel end up null.
			throw new ConnectedDriveException(Resource.AutodeskDesktopConnectorPermanentIdErrorMessage, null,
				string.Join("\n", resultDescriptions),
				Resource.AutodeskDesktopConnectorPermanentIdErrorTitle);
		}

		public ConnectedDriveException(string message, Exception inner, string detail, string title, string link = null, string linkLabel = null, bool redirectToHelpGUID = false) :
		base(message, inner)
		{
			Detail = detail;
			Title = title;
			// When no label is given, the link itself is used as its label.
			LinkLabel = linkLabel ?? link;
			Link = link;
			RedirectToHelpGUID = redirectToHelpGUID;
		}

		public bool IsNotInstalledException
		{
			get { return InnerException is DesktopConnectorNotInstalledException; }
		}

		public bool IsNotRunningException
		{
			get { return InnerException is DesktopConnectorNotRunningException; }
		}
	}
}
