/*
 * Runs once for the whole test assembly. It starts the API before any test runs and, when the
 * service controls itself as a Windows service, checks the service state and removes the service
 * after all tests finish.
 */
using JALVIREX.Client.SDK.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace JALVIREX.Testing.Common
{
    [TestClass]
    public class TestAssemblyUtil
    {
        [AssemblyInitialize]
        public static void TestAssemblyInit(TestContext context)
        {
            // The method is synchronous, so it blocks on the task. A failure surfaces as an
            // AggregateException and aborts assembly initialization.
            JalvirexApiHelper.InitJalvirexAPI().Wait();
            if (JalvirexApiHelper.ServiceStartMode == JALVIREXServiceStartMode.Self_ControlledWindowsService)
            {
                // A false status fails initialization, so no test in the assembly runs.
                Assert.IsTrue(WindowsServiceMonitorUtil.CheckWindowsServiceStatus());
            }
        }

        [AssemblyCleanup()]
        public static void TestAssemblyCleanup()
        {
            if (JalvirexApiHelper.ServiceStartMode == JALVIREXServiceStartMode.Self_ControlledWindowsService)
            {
                // Uninstalls the service only in the same start mode that was checked at startup.
                JalvirexApiHelper.UninstallWindowsService();
            }
        }
    }
}
