namespace View.Structures
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Windows.Data;

    /// <summary>
    /// Holds all information gathered and computed during the assessment.
    /// </summary>
    public class AllInfo
    {
        /// <summary>
        /// Initializes a new instance of the AllInfo class.
        /// </summary>
        public AllInfo()
        {
            // Every collection and table is created here so callers can bind to or clear them
            // without null checks; the two DedupMegabytesRecord properties are not created and
            // stay null until assigned.
            UsageInfo                           = new Usage_Information();
            GlobalChartData                     = new ObservableCollection<GlobalChartData_Item>();
            GlobalResourceDedupInfo             = new ObservableCollection<GlobalResourceDedupInfo_Item>();
            ComputerItemsCollection             = new ObservableCollection<ComputerDetails_Item>();
            ComputerDeduplicationDetailsTable   = new DataTable();
            ComputerResourceFailureItemsCollection  = new ObservableCollection<ComputerDetails_Item>();
            ComputerResourceFailureDetailsTable     = new DataTable();
            GlobalWeeklyData                        = new ObservableCollection<GlobalChartData_Item>();
            GlobalWeeklyDedupedData                 = new ObservableCollection<GlobalChartData_Item>();
            
            //Connections list for each computer instance
            ConnectionFailedServerList          = new ObservableCollection<string>();
        }

        /// <summary>
        /// Gets or sets the global_bef_dedup_info.  Global Information computed using gathered computer
        /// across the network.
        /// </summary>
        public DedupMegabytesRecord GlobalHeuDedupInfo        { get; set; }

        /// <summary>
        /// Gets or sets the deduped_info.  Resource Dedup Information - Used to displayed the Graph in Global Info
        /// Page
        /// </summary>
        public DedupMegabytesRecord GlobalDedupInfo        { get; set; }

        /// <summary>
        /// Gets or sets the usage_info - Storage Requirement and Data retention combined with Deduplication ratio and
        /// Change rate.
        /// </summary>
        public Usage_Information UsageInfo             { get; set; }

        /// <summary>
        /// Gets or sets the global_chart_data - Data used to plot Graph with PlugIn Path.  Dynamically Plus New PlugInPath
        /// Node.
        /// </summary>
        public ObservableCollection<GlobalChartData_Item> GlobalChartData { get; set; }

        /// <summary>
        /// Gets or sets the global_weekly_data - Data used to plot Graph for a week
        /// </summary>
        public ObservableCollection<GlobalChartData_Item> GlobalWeeklyData { get; set; }

        /// <summary>
        /// Gets or sets the global_weekly_deduped_data - Data used to plot Graph by computing dedup ratio on above graph for that week. 
        /// </summary>
        public ObservableCollection<GlobalChartData_Item> GlobalWeeklyDedupedData { get; set; }

        /// <summary>
        /// Gets or sets the total_assessment_time - Total Time taken to complete the assessment.  Ignoring Connection Failure.
        /// </summary>
        public TimeSpan TotalAssessmentTime     { get; set; }

        /// <summary>
        /// Gets or sets the connection_failed_server_list - Servers that could not be connected for some reason.
        /// </summary>
        public ObservableCollection<string> ConnectionFailedServerList { get; set; }

        /// <summary>
        /// Gets or sets the global_res_dedup_info - List of MBUsed by Resource with its corresponding
        /// dedup ratio. Used to form Legend on displayed Graph.
        /// </summary>
        public ObservableCollection<GlobalResourceDedupInfo_Item> GlobalResourceDedupInfo { get; set; }

        /// <summary>
        /// Gets or sets the ObservableCollection of ComputerItems_Item systems - This Collection holds each instance of
        /// Documents being considered - With their status and other information.
        /// Observable Collection automatically updates when items are added or removed.
        /// Used with Data Binding
        /// </summary>
        public ObservableCollection<ComputerDetails_Item> ComputerItemsCollection { get; set; }

        /// <summary>
        /// Gets or sets the computer_deduplication_details_table - Stores Row for each OS detected on the Network
        /// </summary>
        public DataTable ComputerDeduplicationDetailsTable { get; set; }
        
        /// <summary>
        /// Gets or sets the ObservableCollection of ComputerItems_Item systems - This Collection holds each instance of
        /// Documents being considered - With their status and other information.
        /// Observable Collection automatically updates when items are added or removed.
        /// Used with Data Binding
        /// </summary>
        public ObservableCollection<ComputerDetails_Item> ComputerResourceFailureItemsCollection { get; set; }

        /// <summary>
        /// Gets or sets the computer_deduplication_details_table - Stores Row for each OS detected on the Network
        /// </summary>
        public DataTable ComputerResourceFailureDetailsTable { get; set; }

        /// <summary>
        /// Method to cleanup structures when clicking on Back and changing retainion and change rate.
        /// </summary>
        public void cleanup()
        {
            // Only the collections are emptied. Both DataTables, the DedupMegabytesRecord values,
            // UsageInfo and TotalAssessmentTime keep their contents, so a caller that rebuilds
            // them must reset them itself.
            ComputerItemsCollection.Clear();
            ConnectionFailedServerList.Clear();
            GlobalWeeklyDedupedData.Clear();
            GlobalWeeklyData.Clear();
            GlobalChartData.Clear();
            ComputerResourceFailureItemsCollection.Clear();
            // GlobalResourceDedupInfo is cleared last, so bound charts may redraw briefly with an
            // empty chart series and a legend that still has entries.
            GlobalResourceDedupInfo.Clear();
        }
    }
}
