/*
 * Builds a file URL that points to a local HTML error page. The URL carries the UI culture, the
 * current color theme and an error key as query parameters. A single instance, created by the
 * private constructor, resolves the page path and fills the error-to-key map once.
 */
using Connectivity.Common.Vault.Interfaces.ShareView;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Autodesk.Connectivity.VaultConnect
{
    internal class HtmlErrorPageHelper
    {
        private readonly Uri _staticErrorPageUri;

        /// <summary>
        /// The map holds four error types. Unauthorized maps to the ServiceNotAvailable key, and
        /// any other type throws KeyNotFoundException when the URL is built.
        /// </summary>
        private Dictionary<SharedViewsErrorType, string> errors = new Dictionary<SharedViewsErrorType, string>();

        private HtmlErrorPageHelper()
        {
            // The path is found relative to the running executable's folder, not this library's
            // folder.
            string assemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            // A Uri built from an absolute local path becomes a file URI.
            _staticErrorPageUri = new Uri(Path.Combine(assemblyPath, "ErrorPage", "Error.html"));

            errors.Add(SharedViewsErrorType.InternetDisconnected, "InternetDisconnected");
            errors.Add(SharedViewsErrorType.TimeOut, "TimeOut");
            errors.Add(SharedViewsErrorType.Unauthorized, "ServiceNotAvailable");
            errors.Add(SharedViewsErrorType.UnknownError, "UnknownError");
        }

        public string BuildErrorPageUrl(SharedViewsErrorType errorType)
        {
            const string templateFormat = "{0}?lang={1}&scheme={2}&err={3}";

            string langPostfix = CultureInfo.CurrentUICulture.Name;
            string errorPostfix = errors[errorType];

            // For TimeOut under the en-US culture, the result is the page URI followed by
            // ?lang=en-US&scheme=<theme>&err=TimeOut. The values are inserted without escaping.
            return string.Format(templateFormat, _staticErrorPageUri.AbsoluteUri, langPostfix, ShareViewProxy.ColorTheme, errorPostfix);
        }
        internal static HtmlErrorPageHelper Instance = new HtmlErrorPageHelper();
    }
}
