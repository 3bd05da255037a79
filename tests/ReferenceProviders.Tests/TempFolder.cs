using System;
using System.IO;
using Xunit;

// Mono's runtime crashed now and then with these tests running side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReferenceProviders.Tests
{
    /// <summary> A fresh folder per test, removed afterwards. </summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "refprov-" + Guid.NewGuid().ToString("N"));

        protected TempFolder()
        {
            Directory.CreateDirectory(Root);
        }

        protected string PathOf(string relative)
        {
            string path = Path.Combine(Root, relative.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        public void Dispose()
        {
            foreach (string file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(Root, true);
        }
    }
}
