/*
 * The client framework's preferences are pointed at a file in a fresh temp folder and loaded
 * before each test. The first test sets options through one AppPreferences, then saves and reloads
 * the file, so a second instance can only see values that went through disk. The second test
 * stores a value that is not a number and reads the defaults back. Dispose reloads the preferences
 * and deletes the folder.
 */
using System;
using System.IO;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl;
using Xunit;
using Preferences = Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences;

namespace RevitAddinUtils.Tests
{
    /// <summary> The add-in's options (021's AppPreferences over 022's VDF), kept in the client framework's preferences file. </summary>
    public class PreferencesTests : IDisposable
    {
        /// <summary>
        /// Only the folder is created; the preferences file itself is written when Save runs.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "RevitAddinTests", Guid.NewGuid().ToString("N"), "prefs.xml");

        public PreferencesTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            Preferences.FilePath = _file;
            Preferences.Load();
        }

        public void Dispose()
        {
            Preferences.Load();
            Directory.Delete(Path.GetDirectoryName(_file), true);
        }

        [Fact]
        public void Options_AreSavedAndReadBack()
        {
            // Each setter in the initializer writes into the loaded preferences. The instance
            // itself is discarded once the values are set.
            new AppPreferences(new VDF(), new XmlStringSerializer())
            {
                VisualizationAttachmentStatus = DwfGenerateOption.CREATEBYJOB,
                FileExtensionsToExclude = new System.Collections.Generic.List<string> { ".bak", ".log" },
                UploadEveryNHoursOnSyncHours = 4
            };
            // Save followed by Load makes the reads below come from the file rather than from
            // memory.
            Preferences.Save();
            Preferences.Load();

            var read = new AppPreferences(new VDF(), new XmlStringSerializer());
            Assert.Equal(DwfGenerateOption.CREATEBYJOB, read.VisualizationAttachmentStatus);
            Assert.Equal(new[] { ".bak", ".log" }, read.FileExtensionsToExclude);
            Assert.Equal(4, read.UploadEveryNHoursOnSyncHours);
        }

        [Fact]
        public void Options_FallBackToTheirDefaultsWhenUnsetOrUnreadable()
        {
            // "many" does not parse as a number, so the hours option falls back to 1. The other
            // options were never set and come back as DONTCREATE and a list that includes ".bak".
            new VDF().AppPreferenceSet("ApplicationOptions", "UploadEveryNHoursOnSyncHours", "many");

            var read = new AppPreferences(new VDF(), new XmlStringSerializer());
            Assert.Equal(DwfGenerateOption.DONTCREATE, read.VisualizationAttachmentStatus);
            Assert.Equal(1, read.UploadEveryNHoursOnSyncHours);
            Assert.Contains(".bak", read.FileExtensionsToExclude);
        }
    }
}
