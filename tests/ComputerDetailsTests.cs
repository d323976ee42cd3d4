/*
 * Checks where ComputerDetails_Item and ResourceDetails_Item place progress and result files. A
 * remote computer's files are reached through its ADMIN$ TEMP share, this machine's through the
 * local TEMP folder, and each resource's progress.xml sits in its own folder. It also checks that
 * IsValid turns false once State is PERF_IN_PROGRESS.
 */
using View.Structures;
using Xunit;

namespace Tests
{
    public class ComputerDetailsTests
    {
        [Fact]
        public void TheProgressFilesAreReadWhereTheCollectorsWriteThem()
        {
            var computer = new ComputerDetails_Item("SRV1", "user", "secret", false);
            Assert.True(computer.IsValid);
            computer.State = MACHINE_STATE.PERF_IN_PROGRESS;
            Assert.False(computer.IsValid);

            // The performance progress file is read and deleted under one name.
            Assert.Equal(computer.GetPERFProgressPath(), computer.PerfProgressFilePath);
            Assert.StartsWith(@"\\SRV1\ADMIN$\TEMP\", computer.PerfProgressFilePath);

            // A resource's progress file lies in its folder of the computer's result folder.
            var resource = new ResourceDetails_Item { Name = @"C:\Data Files", HostName = computer.Name, ResultUniquePath = computer.UniqueResultPath };
            // The colon, backslash and space of C:\Data Files each become an underscore, and an
            // underscore with eight hex digits follows.
            Assert.Matches(@"^C__Data_Files_[0-9a-f]{8}$", resource.ResultFolderName);
            Assert.Equal(computer.GetResultPath(true) + @"\result\SRV1\" + resource.ResultFolderName + @"\progress.xml", resource.ProgressFilePath);
            // Two items with the same name get different folder names, so the suffix does not come
            // from the name alone.
            Assert.NotEqual(resource.ResultFolderName, new ResourceDetails_Item { Name = resource.Name }.ResultFolderName);
        }

        [Fact]
        public void ThisMachinesFilesAreReadFromItsLocalFolder()
        {
            string temp = TestSystemRoot.Ensure() + @"\TEMP\";
            var computer = new ComputerDetails_Item("THISMACHINE", "user", "secret", true);
            Assert.StartsWith(temp, computer.PerfProgressFilePath);
            Assert.StartsWith(temp, computer.UniqueResultPath);
        }
    }
}
