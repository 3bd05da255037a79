/*
 * Checks that the Outlook wrapper hands COM add-in lifecycle and ribbon callbacks on to the
 * add-in, which records each as "name:argument" in Addin.Calls. The list is reached through the
 * type and cleared first, so entries from elsewhere cannot leak into the final comparison.
 */
using System;
using Autodesk.Vault.Outlook.AddIn;
using Microsoft.Office.Core;
using Xunit;

namespace StandaloneTools.Tests
{
    public class OutlookShimTests
    {
        /// <summary>
        /// Only Id is read, to name the ribbon button.
        /// </summary>
        class Control : IRibbonControl
        {
            public string Id { get; set; }
            public object Context => null;
            public string Tag => null;
        }

        [Fact]
        public void ShimForwardsLifecycleAndRibbonCallsToTheAddin()
        {
            Addin.Calls.Clear();
            var shim = new OutlookVaultAddinWrapper();
            Array custom = new object[0];
            var button = new Control { Id = "SaveToVault" };

            // The button starts disabled and turns enabled only after OnConnection has run.
            Assert.False(shim.GetEnabled(button));
            shim.OnConnection(new object(), Extensibility.ext_ConnectMode.ext_cm_Startup, shim, ref custom);
            string ribbon = shim.GetCustomUI("Microsoft.Outlook.Explorer");
            shim.OnAction(button);

            Assert.True(Autodesk.Connectivity.WebServices.LicenseManager.Instance.IsEnvironmentEnabled);
            Assert.Contains("id=\"SaveToVault\"", ribbon);
            Assert.True(shim.GetEnabled(button));
            Assert.Equal("Save to Vault", shim.GetLabel(button));
            Assert.Equal(new[] { "OnConnection:ext_cm_Startup", "GetCustomUI:Microsoft.Outlook.Explorer", "OnAction:SaveToVault" }, Addin.Calls);
        }
    }
}
