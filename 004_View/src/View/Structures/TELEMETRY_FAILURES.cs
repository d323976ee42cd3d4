/*
 * Result codes for telemetry sending, with zero meaning no error.
 */
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Reflection.Emit;


namespace View.Structures
{
    public enum TELEMETRY_FAILURES : int
    {
        NO_ERROR = 0,
        EXCEPTION_IN_INTERNAL_URL,
        WEB_EXCEPTION_IN_EXTERNAL_ADDRESS,
        SYSTEM_EXCEPTION_IN_EXTERNAL_ADDRESS
    }
}
