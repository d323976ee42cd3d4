/*
 * Reads an XML resource description from a path into three public fields: the machine name, a list
 * of resources with summed sizes and file paths, and a list of excluded file paths. LoadXML fills
 * these fields in that order and stops at the first missing section, so fields set before a
 * failure keep their values. Errors are logged and reported through a false return rather than
 * thrown. Resource nodes built here are later read back from tree nodes when resources are picked
 * for capacity.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace Parser
{
    public class XMLNode
    {
        public string Name { get; set; }
    }

    public class XMLMachineNode : XMLNode
    {

    }
    /// <summary>
    /// One resource: OSID is its parsed type code, Size is the sum of the SIZE values of its FILE
    /// entries, and PathList holds their NAME values with backslashes trimmed from both ends.
    /// </summary>
    public class XMLResourceNode : XMLNode
    {
        public int OSID { get; set; }
        public ulong Size { get; set; }
        public List<string> PathList { get; set; }
    }

    /// <summary>
    /// LoadXML fills only FilePathName; DirPathName is left unset.
    /// </summary>
    public class XMLExcludeNode
    {
        public string FilePathName { get; set; }
        public string DirPathName { get; set; }
    }
   
    public class ResourceXMLParser
    {
        public XMLMachineNode MachineName;
        public List<XMLResourceNode> ResourceList;
        public List<XMLExcludeNode> ExcludeList;
        /// <summary>
        /// Returns true when the whole tree was read. Any exception is caught, logged and turned
        /// into false, including one from reading Value on a missing element.
        /// </summary>
        public bool LoadXML(string Name)
        {
            string cFunc = this.ToString() + "::LoadXML";
            bool returnval = true;
            
            try
            {
                XElement root = null;
                XmlReaderSettings settings = new XmlReaderSettings();
                // While the file is read, DTDs are skipped, no external resources are resolved,
                // and whitespace-only nodes are dropped.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                settings.IgnoreWhitespace = true;
                using (XmlReader reader = XmlReader.Create(Name, settings))
                {
                    root = XElement.Load(reader);
                }
                if (root == null)
                {
                    View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Failed to load XML Tree",cFunc);
                    returnval = false;
                    return returnval;
                }

                XElement MachineAttributes = root.Element("MachineAttributes");
                if (MachineAttributes == null)
                {
                    View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Failed to load XML Tree-Machine Attributes Not found",cFunc);
                    returnval = false;
                    return returnval;
                }

                MachineName = new XMLMachineNode();
                // A MachineAttributes element without NAME throws here, and the catch below turns
                // that into a false return.
                MachineName.Name = MachineAttributes.Element("NAME").Value;
              

                IEnumerable<XElement> resources = root.Element("Resources").Elements("ResourceAttributes");
                if ( resources == null)
                {
                    View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} Failed to load XML Tree-Resource Attributes Not found",cFunc);
                    returnval = false;
                    return returnval;
                }

                ResourceList = new List<XMLResourceNode>();
                foreach (XElement resource in resources)
                {
                    XMLResourceNode node = new XMLResourceNode();
                    int OSID;
                    // A resource whose OSID text doesn't parse as an int is logged and left out of
                    // ResourceList.
                    if (int.TryParse(resource.Element("OSID").Value, out OSID))
                    {
                        node.OSID = OSID;
                        node.Name = resource.Element("NAME").Value;
                        node.Size = 0;
                        // For "HOST\INST", IndexOf gives 4, Remove(0, 5) leaves "INST", and the
                        // name becomes "Microsoft SQL Server INST". With no backslash, IndexOf
                        // gives -1, so Remove(0, 0) keeps the whole name after the prefix.
                        if (node.OSID == (int)View.Structures.RESOURCE_OSID.SQLSERVER || node.OSID == (int)View.Structures.RESOURCE_OSID.SQLSERVER2)
                        {
                            // cut off the first part of the SQL Server Name
                            node.Name = "Microsoft SQL Server " + node.Name.Remove(0, node.Name.IndexOf('\\') + 1);
                        }

                        

                        IEnumerable<XElement> filesgroups = resource.Elements("FILE");
                        if (filesgroups != null)
                        {
                            node.PathList = new List<string>();
                            foreach (XElement file in filesgroups)
                            {
                                ulong size = 0;
                                // A FILE whose SIZE doesn't parse is logged and skipped, so it
                                // adds to neither Size nor PathList. For example, sizes "100", "x"
                                // and "50" give Size 150 and two paths.
                                if (ulong.TryParse(file.Element("SIZE").Value, out size))
                                {
                                    node.Size += size;
                                    // "\C:\Data\" becomes "C:\Data"; inner backslashes stay.
                                    node.PathList.Add(file.Element("NAME").Value.Trim('\\'));
                                }
                                else
                                {
                                    View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - invalid resource {1} size {2} ", cFunc,file.Element("NAME").Value, file.Element("SIZE").Value);
                                }
                            }
                            ResourceList.Add(node);
                        }
                       
                    }
                    else
                    {
                        View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - invalid OSID {1} ", cFunc,resource.Element("OSID").Value);
                    }
                }

                IEnumerable<XElement> ExcludeValues = root.Element("ExcludeList").Elements("FILE");
                if (ExcludeValues == null)
                {
                    View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Failed to load XML Tree-Exclude List Not found",cFunc);
                    returnval = false;
                    return returnval;
                }

                // Each FILE element's text becomes one entry, kept as given without trimming.
                ExcludeList = new List<XMLExcludeNode>();
                foreach (XElement val in ExcludeValues)
                {
                    XMLExcludeNode exclude = new XMLExcludeNode();
                    exclude.FilePathName = val.Value;
                    ExcludeList.Add(exclude);
                }
            }

            catch (Exception ex)
            {
               returnval = false;
               View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} Failed to load XML Tree - Exception : {1}", cFunc,ex.Message);
            }

            return returnval;
        }
    }

}
