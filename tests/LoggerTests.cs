/*
 * Checks that the logger writes Module.log into the folder it is given, keeps lines at or above
 * its current level and drops the rest, and applies a level change made while it is open. Each
 * test uses a fresh folder under the temp path, so no earlier log file can satisfy its assertions.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class LoggerTests
    {
        [Fact]
        public void LinesBelowTheSetLevelAreDropped()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (var logger = new WrapLogger.WrapLogger("Module", WrapLogger.LogLevel.WARNING, folder))
            {
                logger.WriteLog(WrapLogger.LogLevel.ERROR, "{0} kept", "error");
                // With the level at WARNING, this DEBUG line must not reach the file, unlike the
                // ERROR line above it.
                logger.WriteLog(WrapLogger.LogLevel.DEBUG, "{0} dropped", "debug");
                logger.SetLoggingLevel(WrapLogger.LogLevel.DEBUG);
                // GetLoggingLevel returns an int, so the enum is cast before comparing.
                Assert.Equal((int)WrapLogger.LogLevel.DEBUG, logger.GetLoggingLevel());
                logger.WriteLog(WrapLogger.LogLevel.DEBUG, "debug now kept");
            }
            // The file is read only after the using block has disposed the logger, so it sees
            // everything written while the logger was open.
            string text = File.ReadAllText(Path.Combine(folder, "Module.log"));
            Assert.Contains("error kept", text);
            Assert.Contains("debug now kept", text);
            Assert.DoesNotContain("debug dropped", text);
        }

        [Fact]
        public void AlwaysPassesTheErrorFilterWithoutCountingAsAnError()
        {
            // ALWAYS must be its own value, so it reaches the file under an ERROR threshold
            // without being ERROR itself.
            Assert.NotEqual(WrapLogger.LogLevel.ERROR, WrapLogger.LogLevel.ALWAYS);
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (var logger = new WrapLogger.WrapLogger("Module", WrapLogger.LogLevel.ERROR, folder))
            {
                logger.WriteLog(WrapLogger.LogLevel.ALWAYS, "always kept");
            }
            Assert.Contains("always kept", File.ReadAllText(Path.Combine(folder, "Module.log")));
        }
    }
}
