/*
 * On cancelling the gather-data step, this points Inventor's Apprentice server back at the active
 * project file that the application recorded, if one was recorded. Every failure, inner or outer,
 * is swallowed, so cancelling never raises.
 */
using System.Runtime.InteropServices;
using BulkUpload.BApp;
using DataCenter = BulkUpload.Model.DataCenter;

namespace BulkUpload
{
    internal class GatherDataCancelCommand : Command
    {
        public override void OnExecute(CommandContext context)
        {
            try
            {
                // Restore Inventor default active project if BU has changed it
                if (false == string.IsNullOrEmpty(BApplication.Instance.DefaultInventorActiveProject))
                {
                    Inventor.ApprenticeServerComponent apprenticeServerComponent = null;
                    try
                    {
                        // A new COM Apprentice instance is created only to set the project file.
                        // The finally block releases it with Marshal.ReleaseComObject whether or
                        // not the assignment succeeded; the null check covers a failed
                        // construction.
                        apprenticeServerComponent = new Inventor.ApprenticeServerComponentClass();
                        apprenticeServerComponent.FileLocations.FileLocationsFile =
                            BApplication.Instance.DefaultInventorActiveProject;
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (null != apprenticeServerComponent)
                        {
                            Marshal.ReleaseComObject(apprenticeServerComponent);
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
