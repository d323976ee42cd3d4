using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Points SYSTEMROOT, under which the parts log, at one temporary folder for the whole run.
    /// </summary>
    internal static class TestSystemRoot
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        static TestSystemRoot()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("SYSTEMROOT", Root);
        }

        public static string Ensure()
        {
            return Root;
        }
    }
}
