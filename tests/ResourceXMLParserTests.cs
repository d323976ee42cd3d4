/*
 * Writes a small resource document to a temp file, loads it with ResourceXMLParser, and checks the
 * machine name, each resource's total size, paths and display name, and the exclude list.
 */
using System;
using System.IO;
using Parser;
using Xunit;

namespace Tests
{
    public class ResourceXMLParserTests
    {
        [Fact]
        public void ReadsTheMachineItsResourcesAndTheExcludeList()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, @"<BE>
  <MachineAttributes><NAME>HOST1</NAME></MachineAttributes>
  <Resources>
    <ResourceAttributes><NAME>C:</NAME><OSID>5</OSID>
      <FILE><NAME>\Users\</NAME><SIZE>100</SIZE></FILE>
      <FILE><NAME>\Data</NAME><SIZE>250</SIZE></FILE>
    </ResourceAttributes>
    <ResourceAttributes><NAME>HOST1\INST</NAME><OSID>16</OSID>
      <FILE><NAME>master</NAME><SIZE>7</SIZE></FILE>
    </ResourceAttributes>
  </Resources>
  <ExcludeList><FILE>C:\pagefile.sys</FILE></ExcludeList>
</BE>");
            var parser = new ResourceXMLParser();

            // LoadXML reports success as true. The lists are read only after it returns.
            Assert.True(parser.LoadXML(file));
            Assert.Equal("HOST1", parser.MachineName.Name);
            Assert.Equal(2, parser.ResourceList.Count);
            // A resource's size is the sum of its FILE sizes: 100 + 250 = 350.
            Assert.Equal(350UL, parser.ResourceList[0].Size);
            // Paths are expected without their leading and trailing backslashes, so "\Users\"
            // becomes "Users".
            Assert.Equal(new[] { "Users", "Data" }, parser.ResourceList[0].PathList);
            // The resource with OSID 16 named HOST1\INST is expected to be shown as "Microsoft SQL
            // Server INST".
            Assert.Equal("Microsoft SQL Server INST", parser.ResourceList[1].Name);
            Assert.Equal(7UL, parser.ResourceList[1].Size);
            Assert.Equal(@"C:\pagefile.sys", Assert.Single(parser.ExcludeList).FilePathName);
        }
    }
}
