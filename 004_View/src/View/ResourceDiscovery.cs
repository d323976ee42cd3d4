/*
 * Runs a resource discovery tool on every machine in a collection and brings its output back to
 * this computer. LaunchRD walks the items in order. For a remote machine with no open connection
 * it first connects using the stored credentials. Every machine then goes through a WMI
 * connection, which records the OS architecture, name and caption on the item. Next the launcher
 * is pushed to the machine and run with an output path and file prefix. The resulting .xml and
 * 00.log files are copied to a local folder and deleted on the remote side. Results are written
 * back onto the shared items, and a wait cursor is shown for the whole run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WrapDLL;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WrapLogger;
using View.Structures;

namespace View
{
    class ResourceDiscovery
    {
        /// <summary>
        /// Holds the argument string built for the machine most recently processed. With output
        /// path P and prefix X it reads --parameter="--outputpath=P --xmlprefix=X".
        /// </summary>
        public string Parameters { get; set; }
        /// <summary>
        /// The collection reference handed to the constructor is stored as is. The RemoteConnect,
        /// OS fields and State that LaunchRD writes onto its items are therefore seen by whoever
        /// owns the collection.
        /// </summary>
        public ObservableCollection<ComputerDetails_Item> ComputerItems { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ci">List of computer items for which RD needs to be launched</param>
        public ResourceDiscovery(ObservableCollection<ComputerDetails_Item> ci)
        {
            ComputerItems = ci;
            Parameters = string.Empty;
        }

        /// <summary>
        /// Launches ResourceDiscovery
        /// </summary>
        public bool LaunchRD()
        {
            // Prefix put in front of every log line from this method, made from the runtime type
            // name.
            string strLogKeyword = this.ToString() + "::LaunchRD";
            bool success = true;
            long result = 0;

            try
            {
                // The wait cursor is cleared in the finally block, so it is reset even when the
                // outer catch runs.
                Application.Current.MainWindow.Cursor = Cursors.Wait;
                Log.LogMessage(LogLevel.INFO, "{0} - Launching Resource discovery for {1} machines",
                                    strLogKeyword, ComputerItems.Count);
                // Reset to false at the start of each machine, so one machine's failure never
                // carries over to the next.
                bool IsFailed;
                // A failure on one machine, an exception included, only marks that machine and
                // moves on.
                foreach (ComputerDetails_Item ci in ComputerItems)
                {
                    //launch resource discovery
                    IsFailed = false;
                    try
                    {
                    Log.LogMessage(LogLevel.INFO, "{0} - Trying to launch ResourceDiscovery for machine - {1} and expecting log file name as {2}",
                                                    strLogKeyword, ci.Name, ci.GetResourceDiscoveryOutputXMLFileName());
                    Parameters =  "--parameter=\"--outputpath=" + ci.GetRDXMLOutputPath()
                                            + " --xmlprefix=" + ci.GetResourceDiscoveryOutputXMLFileName()
                                           + "\"";

                    // A connection is opened only for a remote machine that has none. The local
                    // machine skips this step, and a connection left on the item from an earlier
                    // call is reused.
                    if (ci.RemoteConnect == null && !ci.isLocalMachine)
                    {
                        // The "LogInformation" application property is passed as a string to each
                        // wrapper this method creates.
                        string userInfo = (string)Application.Current.Properties["LogInformation"];
                        
                        ci.RemoteConnect = new WrapRemoteMachine(ci.Name, ci.Username, ci.Password, userInfo);
                        // Any nonzero return from WrapConnect counts as failure. The half-opened
                        // connection is disconnected and cleaned up before the machine is skipped.
                        if (ci.RemoteConnect.WrapConnect() != 0)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to connect to machine {1} ",
                                            strLogKeyword, ci.Name);
                            ci.RemoteConnect.WrapDisconnect();
                            ci.RemoteConnect.WrapCleanup();
                            IsFailed = true;
                            Log.LogMessage(LogLevel.ERROR, "{0} - Skipping resource discovery launch for machine {1} ",
                                            strLogKeyword, ci.Name);
                        }
                    }

                    if (!IsFailed)
                    {
                        // The WMI connection is made for local machines too, and for remote ones
                        // only after the connection step above.
                        ci.ConnectUsingWMI.Connect();

                        if (!ci.ConnectUsingWMI.IsConnectedUsingWMI())
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to connect to machine {1} using wmi ," +
                            "  Skipping resource discovery launch. ",
                                        strLogKeyword, ci.Name);
                            IsFailed = true;
                        }
                        else
                        {
                            string Ext = string.Empty;

                            // The OS details are written onto the item as soon as WMI answers, so
                            // they stay there even if the launch below fails.
                            ci.Os_Arch = ci.ConnectUsingWMI.GetOSType();

                            string captionName = string.Empty;

                            ci.Os_Name = ci.ConnectUsingWMI.GetOSName(out captionName);
                            ci.Os_Caption = captionName;

                            Ext = ci.GetRDLauncherExeName();
                            string OutputXMLFileName = ci.GetResourceDiscoveryOutputXMLFileName();
                            string RDOutputPath = ci.GetRDXMLOutputPath();

                            Parameters = "--parameter=\"--outputpath=" + ci.GetRDXMLOutputPath()
                                                + " --xmlprefix=" + ci.GetResourceDiscoveryOutputXMLFileName()
                                               + "\"";

                            // One push-and-execute wrapper is made per machine from its name, the
                            // launcher executable and the argument string. It is disposed in the
                            // finally block below.
                            WrapRemotePushAndExecute wrapRPE = new WrapRemotePushAndExecute(ci.Name, Ext,
                                                                            Parameters, (string)Application.Current.Properties["LogInformation"]);

                            try
                            {
                                if (wrapRPE == null)
                                {
                                    Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine " +
                                    " {1}  ,  Skipping resource discovery launch. ",
                                        strLogKeyword, ci.Name);
                                    IsFailed = true;
                                }
                                else
                                {
                                    string userInfo = (string)Application.Current.Properties["LogInformation"];

                                    result = wrapRPE.WrapPushAndExecute((string)Application.Current.Properties["LogInformation"], true);
                                    // A result of 0 means success. Any other value marks the
                                    // machine failed and makes the method return false.
                                    if (0 != result)
                                    {
                                        success = false;
                                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to remote push and execute for machine {1}",
                                            strLogKeyword, ci.Name);
                                        IsFailed = true;
                                    }
                                    else
                                    {
                                        // The files are named from the prefix. With prefix X, this
                                        // copies X.xml and then X00.log into the local logs
                                        // folder.
                                        result = wrapRPE.WrapGetRemoteFile(ci.GetResourceDiscoveryOutputXMLFileName() + ".xml",
                                                                            Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH);

                                        // When the .xml copy fails, the method returns false but
                                        // the machine is not marked failed. Neither remote file is
                                        // deleted on this path.
                                        if (result != 0)
                                        {
                                            success = false;
                                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to copy ResourceDiscovery output file from machine {1}",
                                                strLogKeyword, ci.Name);
                                        }
                                        else
                                        {
                                            result = wrapRPE.WrapGetRemoteFile(ci.GetResourceDiscoveryOutputXMLFileName() + "00.log",
                                                                                Constants.RESOURCE_DISCOVERY_LOGS_LOCAL_PATH);

                                            // A missing log file only gives a warning, and the
                                            // remote deletion and cleanup below still run.
                                            if (result != 0)
                                            {
                                                //Should not be an error condition
                                                Log.LogMessage(LogLevel.WARNING, "{0} - Failed to copy ResourceDiscovery log file from machine {1}",
                                                    strLogKeyword, ci.Name);
                                            }


                                            //Delete the file from the remote machine
                                            wrapRPE.WrapDeleteResultFile(ci.GetResourceDiscoveryOutputXMLFileName() + ".xml");
                                            wrapRPE.WrapDeleteResultFile(ci.GetResourceDiscoveryOutputXMLFileName() + "00.log");
                                            wrapRPE.WrapCleanup();
                                        }
                                    }
                                }
                            }

                            finally
                            {
                                if (wrapRPE != null)
                                {
                                    // Runs whether push-and-execute succeeded, failed or threw.
                                    wrapRPE.Dispose();
                                }
                            }
                        }
                    }

                    }
                    catch (System.Exception exp)
                    {
                        // Only the exception message is logged.
                        Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for machine {1} : {2}",
                                            strLogKeyword, ci.Name, exp.Message);
                        success = false;
                        IsFailed = true;
                    }

                    // Only machines that failed at connect, WMI, push-and-execute or with an
                    // exception get this state.
                    if (IsFailed)
                    {
                        // This state and remark replace whatever state the item had before.
                        ci.State = MACHINE_STATE.RESOURCE_DISCOVERY_FAILED;
                        ci.StateRemark = "Failed to discover resources on remote machine";
                    }

                }
            }

            catch (System.Exception exp)
            {
                // An exception reaching this point stops the loop for the remaining machines and
                // leaves success as it was.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured : {1}",
                                    strLogKeyword, exp.Message);
            }

            finally
            {
                // Null removes the window's cursor override, undoing the wait cursor set at the
                // start.
                Application.Current.MainWindow.Cursor = null;
            }
            // This is false only when a push-and-execute or result copy failed or a machine
            // threw. Connect and WMI failures leave it true.
            return success;
        }
    }
}
