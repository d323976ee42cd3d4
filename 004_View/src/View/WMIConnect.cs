/*
 * Wraps a WMI connection to one server's ROOT\CIMV2 namespace and runs the process and system
 * queries the view needs. The constructor only stores the server name, credentials and local flag.
 * Connect builds the options, raises the current thread's privileges, and creates and opens
 * ManScope, which every later query and process call uses, so Connect has to succeed first.
 * Connect, IsProcessRunning and CreateProcess catch and log every exception; the other methods log
 * errors raised while reading results, but an error from running the query itself reaches the
 * caller.
 */
using System;
using System.Management;
using WrapLogger;
using WrapDLL;
using System.Security.Principal;
using System.Text;
namespace View
{
    public class WMIConnect
    {
        /// <summary>
        /// Created on the first Connect and reused by later calls on the same instance.
        /// </summary>
        private ConnectionOptions _connOptions;
        /// <summary>
        /// Null until Connect reaches the point of creating it; each later Connect replaces it with
        /// a new scope.
        /// </summary>
        public ManagementScope ManScope { get; private set; }
        private String ServerName;
        private String UserName;
        private String Password;
        /// <summary>
        /// When true, the stored credentials are not applied and the connection runs as the current
        /// Windows identity, since WMI rejects explicit credentials on local connections.
        /// </summary>
        private bool isLocalMachine;

        /// <summary>
        /// Only stores the arguments; no connection is attempted until Connect.
        /// </summary>
        public WMIConnect(String servername, String username, String pswd, bool islocalmachine = false)
        {
            _connOptions = null;
            ManScope = null;
            ServerName = servername;
            UserName = username;
            Password = pswd;
            isLocalMachine = islocalmachine;
        }


        /// <summary>
        /// This Method establishes a WMI  Connection
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            String MethodName = "WMIConnect::Connect";
            Boolean bConnectionSuccess = false;
            try
            {
                if (_connOptions == null)
                {
                    _connOptions = new ConnectionOptions();
                }
                if (_connOptions == null)
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of ConnectOptions", MethodName);
                    return false;
                }
                // Credentials go into the options only for a remote server; for the local machine
                // the current identity is just logged.
                if (!isLocalMachine)
                {
                    _connOptions.Username = UserName;
                    _connOptions.Password = Password;
                }
                else
                {
                    String LocalUserName = WindowsIdentity.GetCurrent().Name;
                    Log.LogMessage(LogLevel.INFO, "{0} - Local Machine will be impersonated using {1} ", MethodName, LocalUserName);
                }
                UInt32 Status = 0;

                // The privilege change is tried before connecting, but its status only picks which
                // message is logged; a non-zero status does not stop the connection.
                var WinapiWrapper = new WrapWinAPIs();
                if (WinapiWrapper != null)
                {
                    Status = WinapiWrapper.WrapAlterCurrentThreadPrivilege();
                }
                if (Status != 0)
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to alter privileges of process ", MethodName);
                }
                else
                {
                    Log.LogMessage(LogLevel.INFO, "{0} - Successfully altered privileges of process ", MethodName);
                }

                // Impersonate lets the server act as the supplied or current user, and
                // EnablePrivileges makes the thread's privileges available to the WMI calls.
                _connOptions.Impersonation = ImpersonationLevel.Impersonate;
                _connOptions.EnablePrivileges = true;
                
                // For server FS01 the path is \\FS01\ROOT\CIMV2; ServerName is inserted as is, so
                // it has to be a bare host name or address without leading backslashes.
                ManScope = new ManagementScope(@"\\" + ServerName + @"\ROOT\CIMV2", _connOptions);
                if (ManScope == null)
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of Management Scope", MethodName);
                    return false;
                }
                // Connect throws on failures such as access denied or an unreachable host, which
                // lands in the catch below and returns false; IsConnected is checked afterwards as
                // well.
                ManScope.Connect();
                if (ManScope.IsConnected)
                {
                    Log.LogMessage(LogLevel.INFO, "{0} - Successfully connected to {1}", MethodName, ServerName);
                    bConnectionSuccess = true;
                }
                else
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to connect to {1}", MethodName, ServerName);
                }
            }
            catch (Exception e)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured : {1}", MethodName, e.Message);
                bConnectionSuccess = false;
            }
            return bConnectionSuccess;
        }

        /// <summary>
        /// Executes a WMI query and returns whether the WMI connectivity is properly done.
        /// </summary>
        /// <returns></returns>
        public bool IsConnectedUsingWMI()
        {
            // Reports only what ManScope last recorded; it runs no query and does not probe
            // whether the server is still reachable.
            if (ManScope == null)
            {
                return false;
            }
            return ManScope.IsConnected;
        }

        /// <summary>
        /// Escapes a value for use inside a quoted WQL string literal.
        /// </summary>
        private static String EscapeWqlValue(String value)
        {
            if (value == null)
            {
                return value;
            }
            // Backslashes are doubled first so the backslash added before each quote is not
            // doubled again; a'b\c becomes a\'b\\c. A null value stays null.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// This method checks to see if the given process is running or not.
        /// </summary>
        /// <param name="strProcessId"></param>
        /// <returns>true - process is running, false - otherwise</returns>
        public bool IsProcessRunning(string strProcessId)
        {
            bool bIsProcessRunning = false;
            String MethodName = "WMIConnect::IsProcessRunning";

            try
            {
                // The ID is compared as a quoted string, so 1234 gives Where ProcessID = '1234'; a
                // null ID escapes to null and concatenates as empty.
                ObjectQuery oQ = new ObjectQuery(
                    "Select * from Win32_Process Where ProcessID = '" + EscapeWqlValue(strProcessId) + "'");
                using (ManagementObjectSearcher wmiSearcher = new ManagementObjectSearcher(ManScope, oQ))
                {
                    // Each Get call runs the query on the server again, once here for the count
                    // and once more for the loop below.
                    if (wmiSearcher.Get().Count > 0)
                    {
                        bIsProcessRunning = true;
                        try
                        {
                            foreach (ManagementObject objManagementObject in wmiSearcher.Get())
                            {
                                if (objManagementObject != null)
                                {
                                    UInt32 uProcessID = (UInt32)objManagementObject["ProcessID"];
                                    String strProcessName = (String)objManagementObject["Name"];
                                    // A match reporting ProcessID 0 turns the result back to
                                    // false, and later non-zero matches do not set it true again.
                                    if (uProcessID == 0)
                                    {
                                        bIsProcessRunning = false;
                                    }
                                    Log.LogMessage(LogLevel.INFO, @"{0} - The following process is running Computer: {1} Process Name: {2} Process Id : {3}",
                                                    MethodName, ServerName, strProcessName, uProcessID);

                                }
                            }
                        }
                        catch (Exception wmiEx)
                        {
                            // Errors while reading the objects are logged and leave the result as
                            // it stood, true unless a zero ID was already seen.
                            Log.LogMessage(LogLevel.ERROR, @"{0} - Exception occured to get the process name of remote server {1} : {2}",
                                            MethodName, ServerName, wmiEx.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured : {1}", MethodName, ex.Message);
            }
            return bIsProcessRunning;
        }

        /// <summary>
        /// This method returns the procssor architecture of the machine.
        /// </summary>
        /// <returns></returns>
        private Structures.PROCESSOR_TYPE GetProcessArchiteture()
        {
            // Stays 0 when no processor is returned or reading fails, and the cast below assumes
            // PROCESSOR_TYPE uses the same numbers as Win32_Processor.Architecture.
            UInt16 processArchiteture = 0;
            String MethodName = "WMIConnect::GetProcessArchiteture";

            ObjectQuery oQ = new ObjectQuery("Select * from Win32_Processor");
            using (ManagementObjectSearcher wmiSearcher = new ManagementObjectSearcher(ManScope, oQ))
            {
                if (wmiSearcher.Get().Count > 0)
                {
                    try
                    {
                        // With several processors each is read in turn, and the last one's
                        // Architecture is the one returned.
                        foreach (ManagementObject objManagementObject in wmiSearcher.Get())
                        {
                            if (objManagementObject != null)
                            {
                                processArchiteture = (UInt16)objManagementObject["Architecture"];
                                Log.LogMessage(LogLevel.INFO, @"{0} - The architecture returned is {1} for machine {2}",
                                                MethodName, processArchiteture, ServerName);
                            }
                        }
                    }
                    catch (Exception wmiEx)
                    {
                        Log.LogMessage(LogLevel.ERROR, @"{0} - Exception occured to get the process name of remote server {1} : {2}",
                                        MethodName, ServerName, wmiEx.Message);
                    }
                }
            }
            return (Structures.PROCESSOR_TYPE)processArchiteture;
        }

        /// <summary>
        /// Query to get OS Type.
        /// Will not query for 32/64 since on x64 machines, client can still query "where AddressWidth=32" if it has 32bit application.
        /// Note: This query does not apply if it is XP32 machine. On those machines, client query result wil return empty.
        /// </summary>
        /// <returns></returns>
        public Structures.OS_TYPE GetOSType()
        {
            String MethodName = "WMIConnect::GetProcessArchiteture";

            // Only the first processor, DeviceID CPU0, is checked; any row means WIN64, and no
            // rows at all give WIN32.
            ObjectQuery oQ = new ObjectQuery("select * from Win32_Processor where DeviceID=\"CPU0\" and AddressWidth=\"64\" ");
            using (ManagementObjectSearcher wmiSearcher = new ManagementObjectSearcher(ManScope, oQ))
                if (wmiSearcher.Get().Count > 0)
                {
                    Log.LogMessage(LogLevel.INFO, "{0} - It is 64 bit", MethodName);
                    return Structures.OS_TYPE.WIN64;
                }
                else
                {
                    Log.LogMessage(LogLevel.INFO, "{0} - It is 32 bit", MethodName);
                    return Structures.OS_TYPE.WIN32;
                }
        }

        /// <summary>
        /// Function returns the OS of remote machine.
        /// </summary>
        /// <returns></returns>
        public Structures.OS_NAME GetOSName(out String osCaptionString)
        {
            String MethodName = "WMIConnect::GetOSName";
            Structures.OS_NAME osName = Structures.OS_NAME.UNKNOWN;
            osCaptionString = String.Empty;

            ObjectQuery oQ = new ObjectQuery("select * from Win32_OperatingSystem ");
            using (ManagementObjectSearcher wmiSearcher = new ManagementObjectSearcher(ManScope, oQ))
            {
                if (wmiSearcher.Get().Count > 0)
                {
                    // If several instances come back, the last caption read wins for both
                    // osCaptionString and the returned value.
                    foreach (ManagementObject objManagementObject in wmiSearcher.Get())
                    {
                        var val = objManagementObject.GetPropertyValue("Caption");
                        if (val != null)
                        {
                            osCaptionString = val.ToString();

                            // Checks run in order and the first match wins: a caption holding
                            // Windows 7 is WIN7 even if it also holds Server, a caption holding
                            // Windows Server 2008 R2 maps to WIN2K8, and a Server caption with
                            // neither 2008 nor 2003, or any other caption, stays UNKNOWN.
                            if (osCaptionString.Contains("Windows"))
                            {
                                if (osCaptionString.Contains("Windows 7"))
                                    osName = Structures.OS_NAME.WIN7;
                                else if (osCaptionString.Contains("Server"))
                                {
                                    if (osCaptionString.Contains("2008"))
                                        osName = Structures.OS_NAME.WIN2K8;
                                    else if (osCaptionString.Contains("2003"))
                                        osName = Structures.OS_NAME.WIN2K3;
                                }
                                else if (osCaptionString.Contains("XP"))
                                    osName = Structures.OS_NAME.WINXP;
                            }

                            Log.LogMessage(LogLevel.INFO, "{0} - Found OS {1} : {2}", MethodName, osCaptionString, osName);
                        }
                    }
                }
            }
            return osName;
        }

        /// <summary>
        /// This method kills a process given its Process Name (path not included).
        /// </summary>
        /// <param name="strProcessId"></param>
        /// <returns></returns>
        public bool KillRunningProcess(String strProcessId)
        {
            String strProcessName = "pdrai.exe";
            bool bIsProcessRunning = false;
            String MethodName = "WMIConnect::KillRunningProcess";

            ObjectQuery oQ = new ObjectQuery(
                "Select * from Win32_Process Where Name = '" + strProcessName + "'");
            using (ManagementObjectSearcher wmiSearcher = new ManagementObjectSearcher(ManScope, oQ))
            {
                if (wmiSearcher.Get().Count > 0)
                {
                    // Set once any match is found, so true means a process was found, not that
                    // termination succeeded.
                    bIsProcessRunning = true;
                    try
                    {
                        foreach (ManagementObject objManagementObject in wmiSearcher.Get())
                        {
                            if (objManagementObject != null)
                            {
                                UInt32 uProcessID = (UInt32)objManagementObject["ProcessID"];
                                String strProcName = (string)objManagementObject["Name"];
                                // Terminate is called with reason code 0; the log line below
                                // follows whatever Terminate reported, and a thrown error skips
                                // any remaining matches and goes to the catch.
                                objManagementObject.InvokeMethod("Terminate", new object[] { 0 });                                
                                Log.LogMessage(LogLevel.INFO, @"{0} - The following process is running Computer: {1} Process Name: {2} Process Id : {3}",
                                    MethodName, ServerName, strProcName, uProcessID);

                            }
                        }
                    }
                    catch (Exception wmiEx)
                    {
                        Log.LogMessage(LogLevel.ERROR, @"{0} - Exception occured while killing process name of remote server {1} : {2}",
                                        MethodName, ServerName, wmiEx.Message);
                    }
                }
            }
            return bIsProcessRunning;
        }


        /// <summary>
        /// This method returns checks if the processor architecture is x 32 bit.
        /// </summary>
        /// <returns></returns>
        public bool IsProcessorArchx32()
        {
            // Each of these runs a fresh Win32_Processor query, so calling both costs two round
            // trips to the server.
            return (Structures.PROCESSOR_TYPE.X86 == GetProcessArchiteture());
        }

        /// <summary>
        /// This method returns checks if the processor architecture is x 64 bit.
        /// </summary>
        /// <returns></returns>
        public bool IsProcessorArchx64()
        {
            return (Structures.PROCESSOR_TYPE.X64 == GetProcessArchiteture());
        }

        /// <summary>
        /// This method creates a process from remote machine.
        /// </summary>
        /// <param name="strProcessNamewithAbsolutePath"></param>
        /// <param name="strarguments"></param>
        /// <returns></returns>
        public bool CreateProcess(string strProcessNamewithAbsolutePath, string strarguments, out uint uProcessId)
        {
            Boolean status = false;
            // ToString is not overridden in this class, so the prefix is the full type name
            // View.WMIConnect followed by ::CreateProcess and a space.
            String methodName = ToString() + "::" + "CreateProcess" + " ";
            uProcessId = 0;
            // Captured outside the try so the finally block has it even if setting the new culture
            // throws.
            System.Globalization.CultureInfo originalCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // Will hit a environment-dependent issue if not converted to English - US
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US"); 
                Log.LogMessage(LogLevel.INFO, @" {0} culture infor : before {1}, after = {2}", methodName, originalCultureInfo.EnglishName, System.Threading.Thread.CurrentThread.CurrentCulture.EnglishName);

                ObjectGetOptions objectGetOptions = new ObjectGetOptions();
                if (objectGetOptions == null)
                {
                    Log.LogMessage(LogLevel.ERROR, @"{0} - ObjectGetOptions instance is null", methodName);
                    return status;
                }

                ManagementPath managementPath = new ManagementPath("Win32_Process");
                if (managementPath == null)
                {
                    Log.LogMessage(LogLevel.ERROR, @"{0} - managementPath instance is null", methodName);
                    return status;
                }

                ManagementPath managementStartup = new ManagementPath("Win32_ProcessStartup");
                if (managementStartup == null)
                {
                    Log.LogMessage(LogLevel.ERROR, @"{0} - managementStartup instance is null", methodName);
                    return status;
                }

                using (ManagementClass ProcessClass = new ManagementClass(ManScope, managementPath, objectGetOptions))
                using (ManagementClass startupConfigurationclass = new ManagementClass(ManScope, managementStartup, objectGetOptions))
                {
                    // ShowWindow 0 asks for the new process's window to be hidden.
                    startupConfigurationclass.Properties["ShowWindow"].Value = 0;
                    // GetMethodParameters returns the in-parameters object for
                    // Win32_Process.Create, which is filled below and passed to InvokeMethod.
                    ManagementBaseObject InputArgument = ProcessClass.GetMethodParameters("Create");
                    if (InputArgument == null)
                    {
                        Log.LogMessage(LogLevel.ERROR, @"{0} - InParams of ProcessClass instance is null", methodName);
                        return status;
                    }
                    Log.LogMessage(LogLevel.INFO,"{0} : Trying to launch process = {1}",methodName,strProcessNamewithAbsolutePath);
                    Log.LogMessage(LogLevel.INFO,"{0} : Process arguments are = {1}",methodName,strarguments);
                    // The path is quoted, so a path that contains spaces stays one program name.
                    InputArgument["CommandLine"] = "\"" + strProcessNamewithAbsolutePath + "\" " + strarguments;
                    // For the path C:\Temp\my tool.exe with arguments /q, the command line above
                    // reads "C:\Temp\my tool.exe" /q; the startup instance passed here carries the
                    // hidden-window setting.
                    InputArgument["ProcessStartupInformation"] = startupConfigurationclass;
                    ManagementBaseObject retObject = ProcessClass.InvokeMethod("Create", InputArgument, null);
                    if (retObject == null)
                    {
                        Log.LogMessage(LogLevel.ERROR, @"{0} - OutParams of ProcessClass instance is null", methodName);
                        return status;
                    }

                    // Create reports failure through returnValue rather than an exception; any
                    // non-zero code, such as 2 for access denied or 9 for path not found, returns
                    // false with uProcessId still 0.
                    if ((UInt32)retObject["returnValue"] != 0)
                    {
                        Log.LogMessage(LogLevel.ERROR, @"{0} - Error while Creating process {1} returned {2}", methodName, strProcessNamewithAbsolutePath, (UInt32)retObject["returnValue"]);
                        return status;
                    }

                    // The ID is parsed from its string form, and a zero ID counts as failure even
                    // though Create returned 0.
                    uProcessId = UInt32.Parse(retObject["processId"].ToString());
                    if (uProcessId == 0)
                    {
                        Log.LogMessage(LogLevel.ERROR, @"{0} - Failed to  to get the process id ", methodName);
                        return status;
                    }

                    Log.LogMessage(LogLevel.INFO, @"{0} - Success The process id is {1} ", methodName, uProcessId);
                    status = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, @"{0} - A exception occured Error: {1}", methodName, ex.Message);
            }
            finally
            {
                // The caller's culture is restored on every path.
                System.Threading.Thread.CurrentThread.CurrentCulture = originalCultureInfo;
            }
            return status;
        }

        /// <summary>
        /// This method returns SystemRoot path
        /// </summary>
        /// <returns></returns>
        public String GetSystemRoot()
        {
            String systemRoot = String.Empty;
            String MethodName = "WMIConnect::GetSystemRoot";

            ObjectQuery oQ = new ObjectQuery("Select * from Win32_OperatingSystem ");
            using (ManagementObjectSearcher wmiSearcher = new ManagementObjectSearcher(ManScope, oQ))
            {
                if (wmiSearcher.Get().Count > 0)
                {
                    try
                    {
                        foreach (ManagementObject objManagementObject in wmiSearcher.Get())
                        {
                            if (objManagementObject != null)
                            {
                                // WindowsDirectory is the remote machine's Windows folder, such as
                                // C:\Windows; with several results the last one is returned, and
                                // with none the empty string is returned.
                                systemRoot = (String)objManagementObject["WindowsDirectory"];
                                Log.LogMessage(LogLevel.INFO, @"{0} - The systemroot returned is {1} for machine {2}",
                                    MethodName, systemRoot, ServerName);
                            }
                        }
                    }
                    catch (Exception wmiEx)
                    {
                        Log.LogMessage(LogLevel.ERROR, @"{0} - Exception occured to get the process name of remote server {1} : {2}",
                                        MethodName, ServerName, wmiEx.Message);
                    }
                }
            }
            return systemRoot;
        }

        /// <summary>
        /// Appends ServerName to a newly generated GUID, 36 characters in its default format, so
        /// FS01 gives the GUID text followed by FS01; nothing is read from the server, and each
        /// call returns a different string.
        /// </summary>
        public String GetMacGuid()
        {
            String MethodName = "WMIConnect::GetMacGuid";

            // Call System.Guid to get a new guid of server            
            Guid guid = Guid.NewGuid();
            StringBuilder sb = new StringBuilder("");
            sb.Append(guid.ToString());
            sb.Append(ServerName);
            Log.LogMessage(LogLevel.INFO, @"{0} - The Guid returned is {1} for machine {2}",
                                     MethodName, sb.ToString(), ServerName);
            return sb.ToString();
        }
    }
}
