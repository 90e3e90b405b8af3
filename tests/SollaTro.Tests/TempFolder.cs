/*
 * Gives each test its own uniquely named folder under the system temp path, builds file paths
 * inside it with File, and deletes the folder with everything in it on Dispose.
 */
using System;
using System.IO;

namespace SollaTro.Tests
{
    /// <summary>A new folder under the temp path, removed on Dispose.</summary>
    public sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SollaTroTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; private set; }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
