/*
 * Picks, from a design file list's system-defined group, the providers named SolidWorks, for the
 * seven SolidWorks file extensions registered on the class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.ExtensionHandler.SolidWorks.Internal;

[Connectivity.Request.Document.Services.ExtensionHandler(new string[7]
{
	"sldprt",
	"sldasm",
	"slddrw",
	"sldlfp",
	"prtdot",
	"asmdot",
	"drwdot"
}, FileOwner = FileOwner.Provider)]
public class CommandValidatorExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.CommandValidatorExtensionHandler
{
	public override IList<ICommonProvider> GetProviders(RequestContext rContext, Autodesk.Connectivity.WebServices.FileClassification fileClass, DesignFileListModel designFileListModel)
	{
		// A missing model, group or provider list each gives null rather than an empty list, so
		// callers must check for null.
		if (designFileListModel == null)
		{
			return null;
		}
		SystemGroup systemDefinedGroup = designFileListModel.SystemDefinedGroup;
		if (systemDefinedGroup == null)
		{
			return null;
		}
		BindingList<ICommonProvider> providers = systemDefinedGroup.Providers;
		if (providers == null)
		{
			return null;
		}
		// The match ignores case, so "solidworks" also counts; when no provider matches, an empty
		// list comes back, not null.
		return providers.ToList().FindAll((ICommonProvider prov) => prov.Name.Equals("SolidWorks", StringComparison.OrdinalIgnoreCase));
	}
}
