/*
 * Tests the Resolver. Its constructor throws ArgumentException for a folder that does not exist or
 * that lacks RevitNET.dll. While an instance lives, the Path variable gets the folder in front,
 * and RevitAPI loads by name from that folder. Disposing the instance restores Path.
 */
using System;
using System.IO;
using System.Reflection;
using RevitAssemblyResolver;
using Xunit;

namespace Foundation.Tests
{
    public class RevitAssemblyResolverTests
    {
        /// <summary>
        /// Each call makes a new, empty folder under the temp path.
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void RefusesAFolderWithoutTheHostAssemblies()
        {
            Assert.Throws<ArgumentException>(() => new Resolver(Path.Combine(NewFolder(), "none")));
            string dir = NewFolder();
            // An empty RevitAPI.dll on its own is not enough, and the message names the other file
            // that is missing.
            File.WriteAllText(Path.Combine(dir, "RevitAPI.dll"), "");
            var ex = Assert.Throws<ArgumentException>(() => new Resolver(dir));
            Assert.Contains("RevitNET.dll", ex.Message);
        }

        [Fact]
        public void ResolvesHostAssembliesFromTheInstallationFolderUntilDisposed()
        {
            string dir = NewFolder();
            string sample = Path.Combine(Directory.GetCurrentDirectory(), "regsvr32.exe");
            // The same file is copied under both required names; the test only checks which folder
            // the loaded assembly comes from.
            File.Copy(sample, Path.Combine(dir, "RevitAPI.dll"));
            File.Copy(sample, Path.Combine(dir, "RevitNET.dll"));
            // Path is first set to a known value so that both the prefixed and the restored value
            // can be compared exactly.
            Environment.SetEnvironmentVariable("Path", "orig");
            using (new Resolver(dir))
            {
                Assert.Equal(dir + Path.PathSeparator + "orig", Environment.GetEnvironmentVariable("Path"));
                Assembly loaded = Assembly.Load("RevitAPI");
                Assert.Equal(Path.Combine(dir, "RevitAPI.dll"), loaded.Location);
            }
            Assert.Equal("orig", Environment.GetEnvironmentVariable("Path"));
        }
    }
}
