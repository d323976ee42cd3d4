/*
 * Builds a query-style telemetry payload for each assessed machine and hands it to
 * Telemetry.SendTelemetry, with one payload per computer or machine in the chosen data source.
 * Each constructor stores the shared Module, Version and Build plus exactly one data source, and
 * the matching Prepare method reads only that source: PrepareBurst reads the dedup collector,
 * PrepareBurstForCapacityReporting reads the capacity model and
 * PrepareBurstForPerformanceReporting reads the performance model. All three methods reuse the
 * BedatTelemetryData builder field, which is reset at the start of each machine and filled through
 * AddTelemetryData, so pairs appear in call order. After each send, the return code is logged
 * through LogTelemetryDLLReturnValue.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using View.Structures;
using Telemetry;
using WrapLogger;
using View.Wizard.Capacity;
using View.Wizard.Performance;

namespace View
{
    /// <summary>
    /// Holds the shared identity values and one data source. Because every payload is built in the
    /// single BedatTelemetryData field, the Prepare methods are not meant to run at the same time
    /// on one instance.
    /// </summary>
    class BedatTelemetry
    {

         #region Constants
        /// <summary>
        /// Keys for the identity pairs that every payload starts with, in the order product,
        /// version, module, error, OS, MID, build.
        /// </summary>
        private const string PRODUCT = "product";
        private const string VERSION = "version";
        private const string MODULE = "module";
        private const string OS = "OS";
        private const string MID = "MID";
        private const string BUILD = "build";
        private const string ERROR = "error";

        /// <summary>
        /// Single-letter keys, each sent as its lowercase letter. The same letter carries a
        /// different value in each Prepare method, as set by the calls there.
        /// </summary>
        private const string A = "a";
        private const string B = "b";
        private const string C = "c";
        private const string D = "d";
        private const string E = "e";
        private const string F = "f";
        private const string G = "g";
        private const string H = "h";
        private const string I = "i";
        private const string J = "j";
        private const string K = "k";
        private const string L= "l";
        private const string M = "m";
        private const string N = "n";
        #endregion

        /// <summary>
        /// Module, Version and Build come from the constructor and are copied unchanged into every
        /// payload. Version also seeds the generated value sent under the error key.
        /// </summary>
        private string Module;
        private string Version;
        private string Build;
        /// <summary>
        /// Payload being built for the current machine. Each Prepare method replaces it with a new
        /// builder per machine, so pairs from one machine never carry over into the next.
        /// </summary>
        private StringBuilder BedatTelemetryData;
        /// <summary>
        /// Source for PrepareBurst, set only by the first constructor.
        /// </summary>
        private AnalyzerAlgorithm DedupCollector;
        /// <summary>
        /// Source for PrepareBurstForCapacityReporting, set only by the second constructor.
        /// </summary>
        private CapacityDataModel CapacityData;
        private ObservableCollection<ComputerDetails_Item> ComputerItems { get; set; }
        private AllInfo AllInformation { get; set; }

        /// <summary>
        /// Source for PrepareBurstForPerformanceReporting, set only by the third constructor.
        /// </summary>
        private PerformanceDataModel PerfData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_module"></param>
        /// <param name="_version"></param>
        /// <param name="_build"></param>
        public BedatTelemetry(string _module, string _version, string _build, AnalyzerAlgorithm _dedupcollector)
        {
            // Stores the identity values and the dedup collector. Build starts as an empty builder
            // until a Prepare method replaces it per machine.
            Module = _module;
            Version = _version;
            Build = _build;
            DedupCollector = _dedupcollector;
            AllInformation = new AllInfo();
            BedatTelemetryData = new StringBuilder("");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_module"></param>
        /// <param name="_version"></param>
        /// <param name="_build"></param>
        /// <param name="_capacityData"></param>
        public BedatTelemetry(string _module, string _version, string _build, CapacityDataModel _capacityData)
        {
            // Same as the first constructor, but stores the capacity model that
            // PrepareBurstForCapacityReporting reads.
            Module = _module;
            Version = _version;
            Build = _build;
            CapacityData = _capacityData;
            AllInformation = new AllInfo();
            BedatTelemetryData = new StringBuilder("");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_module"></param>
        /// <param name="_version"></param>
        /// <param name="_build"></param>
        public BedatTelemetry(string _module, string _version, string _build, PerformanceDataModel _perfData)
        {
            // Stores the performance model. This constructor does not create AllInformation.
            Module = _module;
            Version = _version;
            Build = _build;
            PerfData = _perfData;
            BedatTelemetryData = new StringBuilder("");
        }

        /// <summary>
        /// Populates the telemetry data and sends it out
        /// </summary>
        public void PrepareBurst()
        {
            // rc receives the send result for the current machine. Ntot counts that machine's
            // resources in the INVALID_COLLECTION state and is reset for each machine.
            int rc = 0;
            int Ntot = 0;
            string szCaller = "BEDAT_Telemetry::PrepareBurst";
            string Mgenerated = string.Empty;
            string Mac = string.Empty; 

            // The catch sits outside the machine loop, so an exception while building or sending
            // for one machine ends the whole burst, and later machines are not sent.
            try
            {
                // An empty collection sends nothing and only logs. The dedup collector and its
                // AllInformation must already be set here.
                if (DedupCollector.AllInformation.ComputerItemsCollection.Count == 0)
                {
                    Log.LogMessage(LogLevel.INFO, " {0} Nothing to be reported to the telemetry server", szCaller);
                    return;
                }

                // One payload and one send for each computer. Values that come from AllInformation
                // rather than from the item, such as the scan time and the dedup sizes, are
                // repeated unchanged in every machine's payload.
                foreach (ComputerDetails_Item item in DedupCollector.AllInformation.ComputerItemsCollection)
                {
                    // Resetting here is required because AddTelemetryData only appends. Without
                    // it, the second machine's payload would also contain every pair from the
                    // first.
                    BedatTelemetryData = new StringBuilder("");
                    Ntot = 0;

                    Log.LogMessage(LogLevel.INFO, " {0} Product {1}", szCaller, Constants.SUB_PRODUCT_NAME);
                    AddTelemetryData(PRODUCT, Constants.SUB_PRODUCT_NAME);

                    Log.LogMessage(LogLevel.INFO, " {0} Version {1}", szCaller, Version);
                    AddTelemetryData(VERSION, Version);

                    Log.LogMessage(LogLevel.INFO, " {0} Module {1}", szCaller, Module);
                    AddTelemetryData(MODULE, Module);

                    // Version dots become underscores, then leading zeros are dropped from each
                    // part, e.g. "1.05.0" gives "BEDAT_1_05_0" and then "BEDAT_1_5_0".
                    Mgenerated = "BEDAT_" + Version;
                    Mgenerated = Mgenerated.Replace(".", "_");
                    Mgenerated = System.Text.RegularExpressions.Regex.Replace(Mgenerated, "_0+(?=[0-9])", "_");
                    // The same transform applies to other versions. For example, "2.00" becomes
                    // "BEDAT_2_00", and the regex then gives "BEDAT_2_0", because a run of zeros
                    // is shortened only while a digit still follows it.
                    AddTelemetryData(ERROR, Mgenerated);

                    Log.LogMessage(LogLevel.INFO, " {0} Os_Name {1}", szCaller, item.Os_Caption);
                    AddTelemetryData(OS, item.Os_Caption);

                    // The value sent under MID comes from GetMacGuid(), while the log line prints
                    // the MacGuid property.
                    Mac = item.GetMacGuid();
                    Log.LogMessage(LogLevel.INFO, " {0} MID {1}", szCaller, item.MacGuid);
                    AddTelemetryData(MID, Mac);

                    Log.LogMessage(LogLevel.INFO, " {0} BUILD {1}", szCaller, Build);
                    AddTelemetryData(BUILD, Build);

                    Log.LogMessage(LogLevel.INFO, " {0} Telemetry A Os_Arch {1}", szCaller, item.Os_Arch);

                    // Only WIN32 and WIN64 are matched. For any other Os_Arch value, no "a" pair
                    // is added and the payload simply has no such key.
                    switch (item.Os_Arch)
                    {
                        case OS_TYPE.WIN32:
                            {
                                AddTelemetryData(A, Convert.ToString(32));
                                break;
                            }
                        case OS_TYPE.WIN64:
                            {
                                AddTelemetryData(A, Convert.ToString(64));
                                break;
                            }
                    }
                    Log.LogMessage(LogLevel.INFO, " {0} B Remote or Local Run {1}", szCaller,item.isLocalMachine);
                    // Local runs are sent as 0 and remote runs as 1 under key "b".
                    if (item.isLocalMachine == true)
                    {
                        AddTelemetryData(B, Convert.ToString(0));
                    }
                    else
                    {
                        AddTelemetryData(B, Convert.ToString(1));
                    }

                    Log.LogMessage(LogLevel.INFO, " {0} C Time Required For Scan {1}", szCaller, DedupCollector.AllInformation.TotalAssessmentTime.TotalMinutes);
                    // TotalMinutes is a double, so the value can carry a fraction. For example, 90
                    // seconds is sent as "1.5" under key "c", formatted with the current culture.
                    AddTelemetryData(C, Convert.ToString(DedupCollector.AllInformation.TotalAssessmentTime.TotalMinutes));

                    // A null ResourceDetails skips the loop. The machine then reports no
                    // resource-type keys and Ntot stays 0.
                    if (item.ResourceDetails != null)
                    {
                        foreach (ResourceDetails_Item rdetails in item.ResourceDetails)
                        {
                            Log.LogMessage(LogLevel.INFO, " {0} Resource Name {1}", szCaller, rdetails.Name);

                            // A pair is appended once for each matching resource, so a machine
                            // with two SQL resources produces "d=1&d=1&". A type with no matching
                            // resource adds no key at all. Both SQL ids map to "d" and both
                            // Exchange ids map to "e".
                            switch (rdetails.OSID)
                            {
                                case (int)RESOURCE_OSID.FILESYSTEM:
                                    {
                                        Log.LogMessage(LogLevel.DEBUG, " {0} F = Resource Type is FileSystem ", szCaller);
                                        AddTelemetryData(F, Convert.ToString(1));
                                        break;
                                    }
                                case (int)RESOURCE_OSID.SQLSERVER2:
                                case (int)RESOURCE_OSID.SQLSERVER:
                                    {
                                        Log.LogMessage(LogLevel.DEBUG, " {0} D = Resource Type is SQL ", szCaller);
                                        AddTelemetryData(D, Convert.ToString(1));
                                        break;
                                    }
                                case (int)RESOURCE_OSID.EXCHANGE:
                                case (int)RESOURCE_OSID.EXCHANGE2010:
                                    {
                                        Log.LogMessage(LogLevel.DEBUG, " {0} E = Resource Type is EXCH ", szCaller);
                                        AddTelemetryData(E, Convert.ToString(1));
                                        break;
                                    }
                                default:
                                    {
                                        Log.LogMessage(LogLevel.DEBUG, " {0} Resource Type is Unknown ", szCaller);
                                        break;
                                    }
                            }
                            // Every resource is counted here, whatever its OSID, including those
                            // of unknown type.
                            if (rdetails.State == RESOURCE_STATE.INVALID_COLLECTION)
                            {
                                Ntot++;
                            }
                        }
                    }

                    ulong TotalSize = 0;
                    ulong DedupSize = 0;

                    // When GlobalDedupInfo is null, keys "g", "k" and "l" are left out of the
                    // payload and the rest is still sent.
                    if (DedupCollector.AllInformation.GlobalDedupInfo != null)
                    {
                        // ProcessedMegabytes is converted to the GB format through the out
                        // parameter before it is sent. DedupMegabytes is handled the same way
                        // further down.
                        HelperClass.ConvertMegaBytesToFormat(DedupCollector.AllInformation.GlobalDedupInfo.ProcessedMegabytes, BYTES_FORMAT.GB, out TotalSize);
                        Log.LogMessage(LogLevel.INFO, " {0} G = Actual Bytes {1}", szCaller, TotalSize);
                        AddTelemetryData(G, Convert.ToString(TotalSize));

                        // The value under "k" is the DEDUP_PERCENT constant with its '%' removed.
                        // It is not calculated from GlobalDedupInfo, so it is the same for every
                        // machine.
                        string dedupPercent = Constants.DEDUP_PERCENT.Replace("%", "");
                        AddTelemetryData(K, dedupPercent);
                        Log.LogMessage(LogLevel.INFO, " {0} K = Global DeDup Ratio {1}", szCaller, dedupPercent);

                        HelperClass.ConvertMegaBytesToFormat(DedupCollector.AllInformation.GlobalDedupInfo.DedupMegabytes, BYTES_FORMAT.GB, out DedupSize);
                        Log.LogMessage(LogLevel.INFO, " {0} L = Backup Bytes with Dedup {1}", szCaller, DedupSize);
                        AddTelemetryData(L, DedupSize.ToString());
                    }
                    else
                    {
                        Log.LogMessage(LogLevel.ERROR, " {0} The Global Dedup info is not populated hence not reporting it", szCaller);
                    }

                    // This is the only call that uses the ulong overload: BackupPolicy is
                    // converted with Convert.ToUInt64 and appended as a number, without a separate
                    // log line.
                    AddTelemetryData(H, Convert.ToUInt64(DedupCollector.AllInformation.UsageInfo.BackupPolicy));
                    

                    Log.LogMessage(LogLevel.INFO, " {0} I = Data Change % {1}", szCaller, DedupCollector.AllInformation.UsageInfo.PercentChangeInData);
                    AddTelemetryData(I, Convert.ToString(DedupCollector.AllInformation.UsageInfo.PercentChangeInData));

                    Log.LogMessage(LogLevel.INFO, " {0} J = Ret Period {1}", szCaller, DedupCollector.AllInformation.UsageInfo.RetPeriod.Retention_Value);
                    AddTelemetryData(J, Convert.ToString(DedupCollector.AllInformation.UsageInfo.RetPeriod.Retention_Value));

                    Log.LogMessage(LogLevel.INFO, " {0} M = Total Number of Failed Resources {1}", szCaller, Ntot);
                    AddTelemetryData(M, Convert.ToString(Ntot));

                    // "n" is 0 only when the machine state is VALID and none of its resources
                    // failed collection. Any failed resource, or any other machine state, gives 1.
                    if ((item.State == MACHINE_STATE.VALID) && (Ntot == 0))
                    {
                        AddTelemetryData(N, "0");
                    }
                    else
                    {
                        AddTelemetryData(N, "1");
                    }

                    Log.LogMessage(LogLevel.INFO, " {0}BedatTelemetryData  =  {1}", szCaller, BedatTelemetryData.ToString());

                    // The finished string ends with a trailing '&', for example
                    // "product=X&version=1.2&...&n=0&". It is sent as is, and the result code
                    // comes back through rc.
                    Telemetry.Telemetry.SendTelemetry(BedatTelemetryData.ToString(), out rc);

                    // Codes that are not listed in LogTelemetryDLLReturnValue are not logged
                    // there, but the next line still logs rc for every machine.
                    LogTelemetryDLLReturnValue(rc);
                    
                    Log.LogMessage(LogLevel.INFO, " {0}RETURN VALUE For telemetry burst for machine {1} =  {2}", szCaller, item.Name, rc);

                }
            }
            catch (Exception e)
            {
                // Only the message is logged, and the method returns normally, so callers do not
                // see the failure.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured : {1}", szCaller, e.Message);
            }
        }

        /// <summary>
        /// Populates the telemetry data and sends it out
        /// </summary>
        public void PrepareBurstForCapacityReporting()
        {
            int rc = 0;
            int Ntot = 0;
            string szCaller = "BEDATTelemetry::PrepareBurstForCapacityReporting";
            string Mgenerated = string.Empty;

            Log.LogMessage(LogLevel.INFO, " {0} start:", szCaller);

            try
            {
                // TotalServers is counted once and sent under "f" in every machine's payload. For
                // example, three computers give three payloads, each with "f=3".
                int TotalServers = CapacityData.ComputerItemsCollection.Count;

                if (TotalServers == 0)
                {
                    Log.LogMessage(LogLevel.INFO, " {0} Nothing to be reported to the telemetry server", szCaller);
                    return;
                }

                // This loop follows the same pattern as PrepareBurst: reset the builder, add the
                // identity pairs, then the per-machine keys, then send. The letters map to
                // different values here.
                foreach (ComputerDetails_Item item in CapacityData.ComputerItemsCollection)
                {
                    // The reset is needed for the same reason as in PrepareBurst, since the
                    // builder field only grows.
                    BedatTelemetryData = new StringBuilder("");
                    Ntot = 0;

                    Log.LogMessage(LogLevel.INFO, " {0} Product {1}", szCaller, Constants.SUB_PRODUCT_NAME);
                    AddTelemetryData(PRODUCT, Constants.SUB_PRODUCT_NAME);

                    Log.LogMessage(LogLevel.INFO, " {0} Version {1}", szCaller, Version);
                    AddTelemetryData(VERSION, Version);

                    Log.LogMessage(LogLevel.INFO, " {0} Module {1}", szCaller, Module);
                    AddTelemetryData(MODULE, Module);

                    Mgenerated = "BECMT_" + Version;
                    Mgenerated = Mgenerated.Replace(".", "_");
                    // The regex drops leading zeros only from version parts that still have a
                    // digit after them. For example, "3.007" becomes "BECMT_3_007" and then
                    // "BECMT_3_7".
                    Mgenerated = System.Text.RegularExpressions.Regex.Replace(Mgenerated, "_0+(?=[0-9])", "_");
                    AddTelemetryData(ERROR, Mgenerated);

                    Log.LogMessage(LogLevel.INFO, " {0} Os_Name {1}", szCaller, item.Os_Name);
                    // The log prints Os_Name, while the payload carries Os_Caption.
                    AddTelemetryData(OS, item.Os_Caption);

                    var Mac = item.GetMacGuid();
                    Log.LogMessage(LogLevel.INFO, " {0} MID {1}", szCaller, item.MacGuid);
                    AddTelemetryData(MID, Mac);

                    Log.LogMessage(LogLevel.INFO, " {0} BUILD {1}", szCaller, Build);
                    AddTelemetryData(BUILD, Build);

                    Log.LogMessage(LogLevel.INFO, " {0} A Os_Arch {1}", szCaller, item.Os_Arch);

                    switch (item.Os_Arch)
                    {
                        case OS_TYPE.WIN32:
                            {
                                AddTelemetryData(A, Convert.ToString(32));
                                break;
                            }
                        case OS_TYPE.WIN64:
                            {
                                AddTelemetryData(A, Convert.ToString(64));
                                break;
                            }
                    }

                    Log.LogMessage(LogLevel.INFO, " {0} B Remote or Local Run {1}", szCaller, item.isLocalMachine);
                    if (item.isLocalMachine == true)
                    {
                        AddTelemetryData(B, Convert.ToString(0));
                    }
                    else
                    {
                        AddTelemetryData(B, Convert.ToString(1));
                    }

                    if (item.ResourceDetails != null)
                    {
                        foreach (ResourceDetails_Item rdetails in item.ResourceDetails)
                        {
                            Log.LogMessage(LogLevel.INFO, " {0} Resource Name {1}", szCaller, rdetails.Name);
                            
                            // Only file-system resources add a pair, as "c=1", and it is added
                            // once per such resource. Every other OSID adds nothing but can still
                            // count toward Ntot.
                            switch(rdetails.OSID)
                            {
                                case (int)RESOURCE_OSID.FILESYSTEM:
                                    {
                                        Log.LogMessage(LogLevel.DEBUG, " {0} C = Resource Type is FileSystem ", szCaller);
                                        AddTelemetryData(C, Convert.ToString(1));
                                        break;
                                    }
                                default:
                                    {
                                        Log.LogMessage(LogLevel.DEBUG, " {0} Resource Type is Unknown ", szCaller);
                                        break;
                                    }
                            }
                            if (rdetails.State == RESOURCE_STATE.INVALID_COLLECTION)
                            {
                                Ntot++;
                            }
                        }
                    }

                    // In this method "d" carries the failed-resource count and "e" carries the 0/1
                    // status flag that "m" and "n" carry in PrepareBurst.
                    Log.LogMessage(LogLevel.INFO, " {0} D = Total Number of Failed Resources {1}", szCaller, Ntot);
                    AddTelemetryData(D, Convert.ToString(Ntot));
                    
                    // The flag is 0 only for a VALID machine with no failed resources. Otherwise
                    // it is 1.
                    if ((item.State == MACHINE_STATE.VALID) && (Ntot == 0))
                    {
                        AddTelemetryData(E, "0");
                    }
                    else
                    {
                        AddTelemetryData(E, "1");
                    }

                    Log.LogMessage(LogLevel.INFO, " {0} F = Total Servers {1}", szCaller, TotalServers);
                    AddTelemetryData(F, Convert.ToString(TotalServers));

                    Log.LogMessage(LogLevel.INFO, " {0} G = Total Used Space  =  {1}", szCaller, CapacityData.FrontEndCapacity);
                    // FrontEndCapacity belongs to the whole model and not to the item, so every
                    // machine's payload repeats the same "g" and "h".
                    AddTelemetryData(G, Convert.ToString(CapacityData.FrontEndCapacity));

                    // The capacity is divided by 1024 and then rounded to two decimals by
                    // formatting with "#0.00" and parsing back. For example, 1000 / 1024 =
                    // 0.9765625, which becomes "0.98" and then 0.98, and 1536 gives 1.5, which is
                    // sent as "1.5".
                    double TotalTB = ((double)CapacityData.FrontEndCapacity / 1024);
                    // ToString and double.Parse both use the current culture, so the round trip
                    // keeps the same decimal separator.
                    TotalTB = double.Parse(TotalTB.ToString("#0.00"));
                    Log.LogMessage(LogLevel.INFO, " {0} H = Total Front-End TeraBytes  =  {1}", szCaller, TotalTB);
                    AddTelemetryData(H, Convert.ToString(TotalTB));

                    Log.LogMessage(LogLevel.INFO, " {0} BedatTelemetryData  =  {1}", szCaller, BedatTelemetryData.ToString());

                    Telemetry.Telemetry.SendTelemetry(BedatTelemetryData.ToString(), out rc);

                    LogTelemetryDLLReturnValue(rc);
                    
                    Log.LogMessage(LogLevel.INFO, " {0} RETURN VALUE For telemetry burst for machine {1} =  {2}", szCaller, item.Name, rc);

                }
            }
            catch (Exception e)
            {
                Log.LogMessage(LogLevel.ERROR, " {0} - Exception met: {1}", szCaller, e.Message);
            }

            Log.LogMessage(LogLevel.INFO, " {0} end:", szCaller);
        }

        /// <summary>
        /// Populates the telemetry data and sends it out
        /// </summary>
        public void PrepareBurstForPerformanceReporting()
        {
            int rc = 0;
            string szCaller = "BEDATTelemetry::PrepareBurstForPerformanceReporting";
            string Mgenerated = string.Empty;

            Log.LogMessage(LogLevel.INFO, " {0} start:", szCaller);

            try
            {
                // Only a null MachineList stops early. An empty list just runs the loop zero
                // times, and nothing is sent.
                if (PerfData.MachineList == null)
                {
                    Log.LogMessage(LogLevel.INFO, " {0} Nothing to be reported to the telemetry server", szCaller);
                    return;
                }

                // No failure count and no status flag are sent here. The per-machine data comes
                // from the MachinePerformanceStatistics fields.
                foreach (MachinePerformanceStatistics machine in PerfData.MachineList)
                {
                    // A fresh builder for each machine keeps its pairs separate from the previous
                    // machine's pairs.
                    BedatTelemetryData = new StringBuilder("");

                    Log.LogMessage(LogLevel.INFO, " {0} Product {1}", szCaller, Constants.SUB_PRODUCT_NAME);
                    AddTelemetryData(PRODUCT, Constants.SUB_PRODUCT_NAME);

                    Log.LogMessage(LogLevel.INFO, " {0} Version {1}", szCaller, Version);
                    AddTelemetryData(VERSION, Version);

                    Log.LogMessage(LogLevel.INFO, " {0} Module {1}", szCaller, Module);
                    AddTelemetryData(MODULE, Module);

                    // The prefix differs from the other two methods, so the three kinds of burst
                    // can be told apart by the error value. The version is transformed the same
                    // way.
                    Mgenerated = "BEPAT_" + Version;
                    Mgenerated = Mgenerated.Replace(".", "_");
                    Mgenerated = System.Text.RegularExpressions.Regex.Replace(Mgenerated, "_0+(?=[0-9])", "_");
                    AddTelemetryData(ERROR, Mgenerated);

                    Log.LogMessage(LogLevel.INFO, " {0} Os_Name {1}", szCaller, machine.OS);
                    AddTelemetryData(OS, machine.OS);

                    Log.LogMessage(LogLevel.INFO, " {0} MID {1}", szCaller, machine.MacGuid);
                    // MacGuid is sent directly here, while the other two methods call GetMacGuid()
                    // on the item.
                    AddTelemetryData(MID, machine.MacGuid);

                    Log.LogMessage(LogLevel.INFO, " {0} BUILD {1}", szCaller, Build);
                    AddTelemetryData(BUILD, Build);

                    Log.LogMessage(LogLevel.INFO, " Populating Disk Types", szCaller, machine.HardwarePerfStats.VolumeList);
                    
                    // The volume and NIC arrays are used without a null check. A null array would
                    // throw inside the foreach, and the catch below would end the burst for all
                    // remaining machines.
                    VolumePerformanceStatistics[] Volumes = machine.HardwarePerfStats.VolumeList;
                    string Storagemake = string.Empty;
                    string interfacetypes = string.Empty;
                    string Storagemodels = string.Empty;

                    // Make, interface type and model are collected in three parallel lists, so
                    // position n in each list refers to the same volume.
                    foreach (VolumePerformanceStatistics vol in Volumes)
                    {
                        Storagemake += vol.Make;
                        interfacetypes += vol.InterfaceType;
                        Storagemodels += vol.Model;

                        // A ':' follows every entry, including the last. For example, two volumes
                        // with makes X and Y give "X:Y:", and no volumes gives an empty string.
                        Storagemake += ":";
                        interfacetypes += ":";
                        Storagemodels += ":";
                    }

                    Log.LogMessage(LogLevel.INFO, " {0} A Disk Make {1}", szCaller, Storagemake);
                    AddTelemetryData(A, Storagemake);

                    Log.LogMessage(LogLevel.INFO, " {0} B Disk IDE {1}", szCaller, interfacetypes);
                    AddTelemetryData(B, interfacetypes);

                    Log.LogMessage(LogLevel.INFO, " {0} C Disk Model {1}", szCaller, Storagemodels);
                    AddTelemetryData(C, Storagemodels);

                    NetworkInformation[] Nics = machine.NetworkPerfStats.NetworkInfoList;
                    string nicmakes = string.Empty;

                    // The NIC manufacturers are joined the same way, with a trailing ':' after
                    // each one.
                    foreach (NetworkInformation nic in Nics)
                    {
                        nicmakes += nic.Manufacturer;
                        nicmakes += ":";
                    }

                    Log.LogMessage(LogLevel.INFO, " {0} D NIC Manufacturer {1}", szCaller, nicmakes);
                    AddTelemetryData(D, nicmakes);

                    Log.LogMessage(LogLevel.INFO, " {0} E Is Virtual Machine {1}", szCaller, machine.IsVirtual);
                    // These values are passed to the string overload as they are. CpuCount is the
                    // one that needs ToString().
                    AddTelemetryData(E, machine.IsVirtual);

                    Log.LogMessage(LogLevel.INFO, " {0} F Computer Make {1}", szCaller, machine.EnvironmentPerfStats.Make);
                    AddTelemetryData(F, machine.EnvironmentPerfStats.Make);

                    Log.LogMessage(LogLevel.INFO, " {0} G Computer Architecture {1}", szCaller, machine.EnvironmentPerfStats.Architecture);
                    AddTelemetryData(G, machine.EnvironmentPerfStats.Architecture);

                    Log.LogMessage(LogLevel.INFO, " {0} H Computer CPU Count {1}", szCaller, machine.EnvironmentPerfStats.CpuCount);
                    AddTelemetryData(H, machine.EnvironmentPerfStats.CpuCount.ToString());

                    Log.LogMessage(LogLevel.INFO, " {0} I Computer RAM Size {1}", szCaller, machine.EnvironmentPerfStats.RAMSize);
                    AddTelemetryData(I, machine.EnvironmentPerfStats.RAMSize);

                    Log.LogMessage(LogLevel.INFO, " {0} BedatTelemetryData  =  {1}", szCaller, BedatTelemetryData.ToString());

                    // Each machine's payload is sent separately inside the loop, so an exception
                    // here or later skips only the machines that follow.
                    Telemetry.Telemetry.SendTelemetry(BedatTelemetryData.ToString(), out rc);

                    LogTelemetryDLLReturnValue(rc);

                    Log.LogMessage(LogLevel.INFO, " {0} RETURN VALUE For telemetry burst for machine {1} =  {2}", szCaller, machine.Name, rc);

                } // foreach
            }
            catch (Exception e)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} -Exception : {1}", szCaller, e.Message);
            }

            Log.LogMessage(LogLevel.INFO, " {0} End:", szCaller);
        }

        /// <summary>
        /// Appends a key/value pair to the telemetry data
        /// </summary>
        private void AddTelemetryData(string key, string value)
        {
            // Pairs are written as key=value&, in call order, with no escaping. Repeated keys are
            // kept, and the result always ends with '&'.
            BedatTelemetryData.Append(key);
            BedatTelemetryData.Append("=");
            BedatTelemetryData.Append(value);
            BedatTelemetryData.Append("&");
        }

        /// <summary>
        /// Appends a key/numeric value pair to the telemetry data
        /// </summary>
        private void AddTelemetryData(string key, ulong value)
        {
            // Same layout as the string overload. StringBuilder.Append(ulong) writes the number in
            // decimal.
            BedatTelemetryData.Append(key);
            BedatTelemetryData.Append("=");
            BedatTelemetryData.Append(value);
            BedatTelemetryData.Append("&");
        }

        /// <summary>
        /// Log the return status of telemetry
        /// </summary>
        private void LogTelemetryDLLReturnValue(int rc)
        {
            string szCaller = "BEDAT_Telemetry::LogTelemetryDLLReturnValue";
            // Only the listed codes are logged: success as INFO and the three failure codes as
            // ERROR. Any other rc value falls through without a log line.
            switch (rc)
            {
                case (int)TELEMETRY_FAILURES.NO_ERROR:
                    {
                        Log.LogMessage(LogLevel.INFO, " {0}Successfully transmitted BedatTelemetryData  =  {1} ", szCaller, (int)TELEMETRY_FAILURES.NO_ERROR);
                        break;
                    }
                // These three codes share one branch, so the log shows the actual rc value to tell
                // them apart.
                case (int)TELEMETRY_FAILURES.EXCEPTION_IN_INTERNAL_URL:
                case (int)TELEMETRY_FAILURES.WEB_EXCEPTION_IN_EXTERNAL_ADDRESS:
                case (int)TELEMETRY_FAILURES.SYSTEM_EXCEPTION_IN_EXTERNAL_ADDRESS:
                    {
                        Log.LogMessage(LogLevel.ERROR, " {0}Error in transmitting BedatTelemetryData  =  {1}", szCaller, rc);
                        break;
                    }
            }
        }

    }
}
