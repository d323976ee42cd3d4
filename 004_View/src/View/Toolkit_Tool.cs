/*
 * Lists the toolkit's tools; UNKNOWN is explicitly 3.
 */
using System.Xml.XPath;
using System.Xml.Serialization;
using WrapLogger;
namespace View
{
    public enum Toolkit_Tool
    {
        CR,
        PA,
        DA,
        UNKNOWN = 3
    }
}
