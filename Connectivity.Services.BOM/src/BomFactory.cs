/*
 * Picks the BOM factory for a file: the resolver supplies the file's application, and the first
 * injected BomFactoryBase whose Application has the same runtime type builds the BOM. Null comes
 * back when no factory matches, or when resolving or building throws. Failures are logged rather
 * than passed on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.BOM.Applications;
using DataManagement.Common.Logging.Manager;

namespace Connectivity.Services.BOM
{
    public class BomFactory : IBomFactory
    {
        private readonly IEnumerable<BomFactoryBase> _bomFactories;
        private readonly IApplicationResolver _applicationResolver;
        private readonly IEquivalenceValueMappingPropertyMonikerProvider _monikerProvider;
        private readonly ILogger _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public BomFactory(IEnumerable<BomFactoryBase> bomFactories, IApplicationResolver applicationResolver, IEquivalenceValueMappingPropertyMonikerProvider monikerProvider)
        {
            _bomFactories = bomFactories;
            _applicationResolver = applicationResolver;
            _monikerProvider = monikerProvider;
        }

        public Autodesk.Connectivity.WebServices.BOM Create(string fileLocation)
        {
            try
            {
                var application = _applicationResolver.ResolveFor(fileLocation);

                _log.InfoFormat("Generating BOM for file '{0}' (Application: {1}", fileLocation, application.Name);

                // Matching compares exact runtime types, not the Application instance or its Name,
                // so a subclass of an application type does not match.
                var foundFactories = _bomFactories.Where(b => b.Application.GetType() == application.GetType()).ToList();
                if (foundFactories.Any())
                {
                    var factory = foundFactories.First();
                    return factory.Create(fileLocation);
                }
            }
            catch (Exception exception)
            {
                _log.ErrorFormat("Failed to create BOM for file '{0}'", exception, fileLocation);
            }

            return null;
        }
    }
}
