/*
 * A local file is written, and its checksum and creation time are read through the factory's file
 * system. FileVersions are then built around proxy files with chosen checksums and dates, covering
 * each VaultToLocalFileState. The checksum is compared first: when it matches, the date only
 * separates Same from SameCheckSum. When it differs, a vault date an hour later gives Older and an
 * hour earlier gives Newer. A local path that does not exist gives Absent even with a matching
 * version.
 */
using System;
using System.IO;
using Autodesk.Vault.EdmAddIn.Revit;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Xunit;
using FileVersion = Connectivity.Services.Document.FileVersion;
using ProxyFile = Connectivity.Proxies.Document.DocumentServiceProxy.File;

namespace RevitAddin.Tests
{
    /// <summary>
    /// The add-in's vault-file service (022's VaultFile, as the class factory builds it): how a
    /// local copy compares with a vault version, which decides whether a check-in sends content.
    /// </summary>
    public class VaultFileTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "RevitAddinTests", Guid.NewGuid().ToString("N"));

        public VaultFileTests()
        {
            Directory.CreateDirectory(_dir);
            ClassFactory.Init();
        }

        public void Dispose()
        {
            ClassFactory.Release();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void GetVaultToLocalFileState_ComparesChecksumThenCreationDate()
        {
            IVaultFile vaultFile = ClassFactory.Resolve<IVaultFile>();
            string local = Path.Combine(_dir, "model.rvt");
            File.WriteAllText(local, "<RevitModel />");
            // Checksum and CreationTime are bound at run time through dynamic, and the casts below
            // fix their types for building versions.
            dynamic identity = ClassFactory.Resolve<IFileSystem>().GetFileIdentity(local);
            int checksum = (int)identity.Checksum;
            DateTime created = (DateTime)identity.CreationTime;
            // Each version carries only a checksum and a creation date, the two fields the
            // comparison reads.
            Func<int, DateTime, FileVersion> version = (cksum, date) => new FileVersion(new ProxyFile { Cksum = cksum, CreateDate = date });

            Assert.Equal(VaultToLocalFileState.Same, vaultFile.GetVaultToLocalFileState(version(checksum, created), local));
            Assert.Equal(VaultToLocalFileState.SameCheckSum, vaultFile.GetVaultToLocalFileState(version(checksum, created.AddHours(-1)), local));
            Assert.Equal(VaultToLocalFileState.Older, vaultFile.GetVaultToLocalFileState(version(checksum + 1, created.AddHours(1)), local));
            Assert.Equal(VaultToLocalFileState.Newer, vaultFile.GetVaultToLocalFileState(version(checksum + 1, created.AddHours(-1)), local));
            // The version matches the real file exactly, so Absent here comes only from the
            // missing local path.
            Assert.Equal(VaultToLocalFileState.Absent, vaultFile.GetVaultToLocalFileState(version(checksum, created), Path.Combine(_dir, "gone.rvt")));
        }
    }
}
