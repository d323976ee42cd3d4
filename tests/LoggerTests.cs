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
                logger.WriteLog(WrapLogger.LogLevel.DEBUG, "{0} dropped", "debug");
                logger.SetLoggingLevel(WrapLogger.LogLevel.Debug);
                Assert.Equal((int)WrapLogger.LogLevel.RESULT, logger.GetLoggingLevel());
                logger.WriteLog(WrapLogger.LogLevel.TRACE, "trace kept");
            }
            string text = File.ReadAllText(Path.Combine(folder, "Module.log"));
            Assert.Contains("error kept", text);
            Assert.Contains("trace kept", text);
            Assert.DoesNotContain("debug dropped", text);
        }

        [Fact]
        public void ALogLevelNamePassesTheFilterOfTheLevelItMeans()
        {
            Assert.Equal(WrapLogger.LogLevel.LOG_ERROR, WrapLogger.LogLevel.SEVERE);
            Assert.Equal(WrapLogger.LogLevel.LOG_ERROR, WrapLogger.LogLevel.DPM_LOG_ERROR);
            Assert.Equal(WrapLogger.LogLevel.WL_INFO, WrapLogger.LogLevel.MESSAGE);
            Assert.Equal(WrapLogger.LogLevel.WL_WARNING, WrapLogger.LogLevel.WARN);
            Assert.NotEqual(WrapLogger.LogLevel.LOG_ERROR, WrapLogger.LogLevel.ALWAYS);
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (var logger = new WrapLogger.WrapLogger("Module", WrapLogger.LogLevel.ERROR, folder))
            {
                logger.WriteLog(WrapLogger.LogLevel.ALWAYS, "always kept");
            }
            Assert.Contains("always kept", File.ReadAllText(Path.Combine(folder, "Module.log")));
        }
    }
}
