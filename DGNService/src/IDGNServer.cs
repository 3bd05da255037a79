using System;
using System.Collections.Generic;

namespace DGNService
{
    /// <summary>
    /// This class of methods (in conjunction with the searchPath method) allows Services to
    /// be run standalone outside of a VDF hosting environment.   Since DGNService also uses RevitServices our
    /// Startup machinery and AppDomain hacking makes sure that we can still reference the RevitAPI...
    /// </summary>
    public interface IDGNServer
    {
        /// <summary>
        /// Called once after the channel is registered. Release is paired with it during dispose.
        /// </summary>
        void Initalize();

        void Release();

        /************** DGN Service *****************/

        List<string> GetDGNModelViewNames(String dgnFileName);

        Boolean isDGNFile(String dgnFileName);

        /// <summary>
        /// The viewName parameter defaults to null.
        /// </summary>
        List<string> GetCADLayerNames(String cadFileName, string viewName = null);
    }
}
