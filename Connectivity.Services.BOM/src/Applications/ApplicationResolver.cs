/*
 * Picks one of the injected applications, either by name or by whether it accepts a file path, and
 * throws when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Services.BOM.Applications
{
    public class ApplicationResolver : IApplicationResolver
    {
        private readonly IEnumerable<IApplication> _applications;


        public ApplicationResolver(IEnumerable<IApplication> applications)
        {
            _applications = applications;
        }

        public IApplication Resolve(string applicationName)
        {
            // Name matching ignores case using the invariant culture; with duplicate names, the
            // first in enumeration order wins.
            var app = _applications.FirstOrDefault(a => a.Name.Equals(applicationName, StringComparison.InvariantCultureIgnoreCase));

            if (app == null)
                throw new Exception("Application could not be found!");

            return app;
        }

        public IApplication ResolveFor(string fileLocation)
        {
            // When several applications accept the file, the first one in injected order is
            // returned, so registration order decides ties.
            var possibleApps = _applications.Where(a => a.IsSupportedFile(fileLocation)).ToList();

            if(!possibleApps.Any())
                throw new NotSupportedException("No Application is supported for file!");

            return possibleApps.FirstOrDefault();
        }
    }
}
