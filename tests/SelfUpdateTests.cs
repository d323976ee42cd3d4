/*
 * Checks that WrapperSelfUpdate reads the Version element from the config file it is given and is
 * no longer valid after WrapCleanup. Also checks that a missing file gives an invalid object and a
 * nonzero return code and leaves the caller's version string empty.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class SelfUpdateTests
    {
        [Fact]
        public void ReadsTheCurrentVersionFromTheConfigFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".Config");
            File.WriteAllText(file, "<Config><Version>2.5.1234</Version></Config>");
            string version = string.Empty;
            using (var selfUpdate = new WrapSelfUpdate.WrapperSelfUpdate(file))
            {
                Assert.True(selfUpdate.IsValid());
                // Zero means success, and the version comes back through the ref argument.
                Assert.Equal(0, selfUpdate.WrapShowCurrentVersion(ref version));
                selfUpdate.WrapCleanup();
                // Cleanup clears the object's validity, but the version already copied out stays
                // in the local.
                Assert.False(selfUpdate.IsValid());
            }
            Assert.Equal("2.5.1234", version);
        }

        [Fact]
        public void AMissingConfigFileLeavesTheVersionEmpty()
        {
            string version = string.Empty;
            // The fixed name "missing.Config" under the temp path is expected not to exist.
            using (var selfUpdate = new WrapSelfUpdate.WrapperSelfUpdate(Path.Combine(Path.GetTempPath(), "missing.Config")))
            {
                Assert.False(selfUpdate.IsValid());
                Assert.NotEqual(0, selfUpdate.WrapShowCurrentVersion(ref version));
            }
            Assert.Equal(string.Empty, version);
        }
    }
}
