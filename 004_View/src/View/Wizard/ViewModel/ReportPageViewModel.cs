/*
 * Presents the results of the deduplication analysis held in the analyzer's AllInformation. The
 * report properties read the global dedupe figures, chart series, usage settings and partner
 * details. InitPage builds two server-grouped views, one over the dedupe details table and one
 * over the resource failure table. Missing global data shows as "NA" or as an empty collection
 * rather than failing. The view model itself is passed to ReportHelper to view, save or print the
 * report with type BEDAT. Two getters also copy figures into static Constants fields, and
 * CancelAndCleanup calls LaunchCleanupReg on the analyzer before clearing AllInformation.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using WrapLogger;
using View.Wizard.Command;
using Resources;
using View.Structures;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace View.Wizard.ViewModel
{
    class ReportPageViewModel : WizardPageViewModelBase
    {
        #region Private Member
        /// <summary>
        /// Partner details from the wizard, used only by Partner and Company; PartnerName and
        /// CompanyName read the analyzer's UsageInfo instead.
        /// </summary>
        private View.Structures.PartnerInfo _partnerInfo;
        private AnalyzerAlgorithm _dedupcollector;
        /// <summary>
        /// Both views stay null until InitPage runs, so ComputerItemsView and
        /// ComputerFailureItemsView return null before that.
        /// </summary>
        private ListCollectionView _computerDedupeDetailsTableView;
        private ListCollectionView _computerResourceFailuresDetailsTableView;
        #endregion

        #region RelayCommand
        private RelayCommand _viewreportcommand;
        private RelayCommand _savereportcommand;
        private RelayCommand _printreportcommand;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the analyzer and partner info and sets which wizard controls are hidden; the
        /// views over the result tables are built later in InitPage.
        /// </summary>
        public ReportPageViewModel(AnalyzerAlgorithm dedupcollector, View.Structures.PartnerInfo partnerInfo)
        {
            _partnerInfo = partnerInfo;
            HideBackButton = false;
            HideCancelButton = true;
            HidePageNumber = false;
            HideToolPanel = true;
            HideLeftPanel = false;
            HideHomeButton = true;
            HideSettingsButton = true;
            _dedupcollector = dedupcollector;
            ContextID = Constants.ContextIDs.DA_ReportPage;
        }
        #endregion

        #region Properties
        public override string DisplayName
        {
            get
            {
                return Strings.PageDisplayName_Report;
            }
        }
        public string ReportDisplayName
        {
            get
            {
                // Uses the page header text padded with a space on each side, while DisplayName
                // uses the separate display-name text.
                return string.Format(" {0} ", Strings.PageHeader_Report);
            }
        }
        public override string PageHeader
        {
            get
            {
                return Strings.PageHeader_Report;
            }
        }
        #endregion
        #region Overriden Methods
        internal override int NextPageIndex()
        {
            //There is no next page;
            return 1;
        }
        /// <summary>
        /// Nothing on the report page blocks moving on.
        /// </summary>
        internal override bool IsNextPageValid()
        {
            return true;
        }
        internal override void InitPage()
        {
            // Each call builds new views over the tables' default views, replacing any from a
            // previous visit; both tables must exist on AllInformation by then.
            _computerDedupeDetailsTableView = new ListCollectionView(_dedupcollector.AllInformation.ComputerDeduplicationDetailsTable.DefaultView);
            // Both views group their rows by the value of the Server column.
            _computerDedupeDetailsTableView.GroupDescriptions.Add(new PropertyGroupDescription("Server"));
            _computerResourceFailuresDetailsTableView = new ListCollectionView(_dedupcollector.AllInformation.ComputerResourceFailureDetailsTable.DefaultView);
            _computerResourceFailuresDetailsTableView.GroupDescriptions.Add(new PropertyGroupDescription("Server"));
        }
        internal override void CancelAndCleanup()
        {
            string strCancelAndCleanup = "ReportPageViewModel::CancelAndCleanup";
            try
            {
                // Runs before AllInformation is cleared; because both calls share one try, an
                // exception here skips AllInformation.cleanup.
                _dedupcollector.LaunchCleanupReg();
                _dedupcollector.AllInformation.cleanup();
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured while clean up : {1} ", strCancelAndCleanup, ex.Message);
            }
        }
        #endregion 
        #region Commands
        public ICommand ViewReportCommand
        {
            get
            {
                if (_viewreportcommand == null)
                {
                    // Created once on first read and reused afterwards, as are the save and print
                    // commands.
                    _viewreportcommand = new RelayCommand(() => this.ViewReport());
                }
                return _viewreportcommand;
            }
        }
        public ICommand SaveReportCommand
        {
            get
            {
                if (_savereportcommand == null)
                {
                    _savereportcommand = new RelayCommand(() => this.SaveReport());
                }
                return _savereportcommand;
            }
        }
        public ICommand PrintReportCommand
        {
            get
            {
                if (_printreportcommand == null)
                {
                    _printreportcommand = new RelayCommand(() => this.PrintReport());
                }
                return _printreportcommand;
            }
        }
        #endregion

        #region Report Properties
        public ObservableCollection<GlobalResourceDedupInfo_Item> GlobalResourceDedupReport
        {
            get
            {
                // When the series is missing, each read returns a new empty collection, so the
                // report shows no rows for it.
                if (_dedupcollector.AllInformation.GlobalResourceDedupInfo != null)
                {
                    return _dedupcollector.AllInformation.GlobalResourceDedupInfo;
                }
                else
                {
                    return new ObservableCollection<GlobalResourceDedupInfo_Item>();
                }
            }
        }

        public ObservableCollection<GlobalChartData_Item> GlobalChartDataReport
        {
            get
            {
                if (_dedupcollector.AllInformation.GlobalChartData != null)
                {
                    return _dedupcollector.AllInformation.GlobalChartData;
                }
                else
                {
                    return new ObservableCollection<GlobalChartData_Item>();
                }
            }
        }
        public ObservableCollection<GlobalChartData_Item> GlobalWeeklyDataReport
        {
            get
            {
                if (_dedupcollector.AllInformation.GlobalWeeklyData != null)
                {
                    return _dedupcollector.AllInformation.GlobalWeeklyData;
                }
                else
                {
                    return new ObservableCollection<GlobalChartData_Item>();
                }
            }
        }
        public ObservableCollection<GlobalChartData_Item> GlobalWeeklyDedupeDataReport
        {
            get
            {
                if (_dedupcollector.AllInformation.GlobalWeeklyDedupedData != null)
                {
                    return _dedupcollector.AllInformation.GlobalWeeklyDedupedData;
                }
                else
                {
                    return new ObservableCollection<GlobalChartData_Item>();
                }
            }
        }
        public string GlobalTotalActualSize
        {
            get
            {
                // Every figure from GlobalHeuDedupInfo falls back to "NA" while it is null, as in
                // the getters below.
                if (_dedupcollector.AllInformation.GlobalHeuDedupInfo != null)
                {
                    return _dedupcollector.AllInformation.GlobalHeuDedupInfo.ActualMegabytesString;
                }
                return "NA";
            }
        }

        public string GlobalTotalBackupSize
        {
            get
            {
                if (_dedupcollector.AllInformation.GlobalHeuDedupInfo != null)
                {
                    return _dedupcollector.AllInformation.GlobalHeuDedupInfo.ProcessedMegabytesString;
                }
                return "NA";
            }
        }

        public string GlobalTotalSizeWithDedupe
        {
            get
            {
                if (_dedupcollector.AllInformation.GlobalHeuDedupInfo != null)
                {
                    // Reading this getter stores the dedupe size in the static
                    // Constants.DEDUP_BYTES, so that value is set only after something has read
                    // this property with results present.
                    Constants.DEDUP_BYTES = _dedupcollector.AllInformation.GlobalHeuDedupInfo.DedupMegabytes;
                    return _dedupcollector.AllInformation.GlobalHeuDedupInfo.DedupMegabytesString;
                }
                return "NA";
            }
        }

        public string GlobalReductionPercent
        {
            get
            {
                if (_dedupcollector.AllInformation.GlobalHeuDedupInfo != null)
                {
                    // Likewise stores the reduction percent text in Constants.DEDUP_PERCENT on
                    // each read with results present.
                    Constants.DEDUP_PERCENT = _dedupcollector.AllInformation.GlobalHeuDedupInfo.DeduppercentString;
                    return _dedupcollector.AllInformation.GlobalHeuDedupInfo.DeduppercentString;
                }
                return "NA";
            }
        }

        public string GlobalDedupeRatio
        {
            get
            {
                if (_dedupcollector.AllInformation.GlobalHeuDedupInfo != null)
                {
                    return _dedupcollector.AllInformation.GlobalHeuDedupInfo.DedupratioString;
                }
                return "NA";
            }
        }

        public string GlobalTotalAssessmentTime
        {
            get
            {
                return _dedupcollector.AllInformation.TotalAssessmentTime.ToString();
            }
        }

        public string GlobalDiskStorageSavings
        {
            get
            {
                if (_dedupcollector.AllInformation.GlobalHeuDedupInfo != null)
                {
                    // Savings are the processed size minus the deduplicated size: 500 processed
                    // and 120 deduplicated give "380" followed by the name of the BytesFormat
                    // value.
                    ulong storage = _dedupcollector.AllInformation.GlobalHeuDedupInfo.ProcessedMegabytes - _dedupcollector.AllInformation.GlobalHeuDedupInfo.DedupMegabytes;
                    return string.Format("{0} {1}", storage, (_dedupcollector.AllInformation.GlobalHeuDedupInfo.BytesFormat).ToString());
                }
                return "NA";
            }
        }

        public string BackupPolicy
        {
            // UsageInfo, and RetPeriod below, must be set before these getters are read, since
            // they have no fallback.
            get { return _dedupcollector.AllInformation.UsageInfo.BackupPolicyString; }
        }

        public string DataChange
        {
            get { return _dedupcollector.AllInformation.UsageInfo.PercentChangeInDataString; }
        }

        public string RetentionPeriod
        {
            get { return _dedupcollector.AllInformation.UsageInfo.RetPeriod.RetentionPeriodString; }
        }

        public string PartnerName
        {
            // Comes from the usage settings and is unpadded; Partner and Company below come from
            // the partner info passed to the constructor and are padded with spaces.
            get { return _dedupcollector.AllInformation.UsageInfo.PartnerName; }
        }
        public string CompanyName
        {
            get { return _dedupcollector.AllInformation.UsageInfo.CompanyName; }
        }

        public string Partner
        {
            get
            {
                return string.Format(" {0} ", _partnerInfo.PartnerName);
            }
        }
        public string Company
        {
            get
            {
                return string.Format(" {0} ", _partnerInfo.CompanyName);
            }
        }

        /// <summary>
        /// Exposes the grouped dedupe details view built in InitPage; ComputerFailureItemsView does
        /// the same for resource failures.
        /// </summary>
        public ListCollectionView ComputerItemsView
        {
            get { return _computerDedupeDetailsTableView; }
        }

        public ListCollectionView ComputerFailureItemsView
        {
            get { return _computerResourceFailuresDetailsTableView; }
        }
        #endregion
        #region Private Methods

        private bool ViewReport()
        {
            try
            {
                ReportHelper reportHelper = new ReportHelper();

                // Builds the deduplication report document from this view model; the capacity page
                // calls GetCapacityReportAsFixedDocument instead.
                FixedDocument completeDoc = reportHelper.GetDeduplicationReportAsFixedDocument(this);
                DocumentViewer documentViewer = new DocumentViewer();
                documentViewer.Document = completeDoc;
                Window viewHolder = new Window();
                viewHolder.Content = documentViewer;
                viewHolder.Title = Strings.ReportViewerWindow_Title;
                viewHolder.WindowState = WindowState.Maximized;
                viewHolder.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources;component/Wizard/Title_Icon.png", UriKind.RelativeOrAbsolute));
                // ShowDialog blocks until the user closes the maximized viewer window.
                viewHolder.ShowDialog();
                viewHolder.Close();
                
            }
            catch (System.Exception ex)
            {
                string method = "ReportPageViewModel::ViewReport";
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured in ViewReport : {1} ", method, ex.Message);
            }
            // Returns true even after a logged exception, as SaveReport and PrintReport do.
            return true;
        }

        private bool SaveReport()
        {
            try
            {
                ReportHelper reportHelper = new ReportHelper();

                // BEDAT marks this as the dedupe report for ReportHelper; the capacity page passes
                // BECAPACITY to the same methods.
                reportHelper.SaveReport(this, Structures.REPORT_TYPE.BEDAT);
            }
            catch (System.Exception ex)
            {
                string method = "ReportPageViewModel::SaveReport";
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured in SaveReport : {1} ", method, ex.Message);
            }
            return true;
        }

        private bool PrintReport()
        {
            try
            {
                ReportHelper reportHelper = new ReportHelper();

                // An exception from ReportHelper while printing is logged with this method's name
                // and not rethrown.
                reportHelper.PrintReport(this, Structures.REPORT_TYPE.BEDAT);
            }
            catch (System.Exception ex)
            {
                string method = "ReportPageViewModel::PrintReport";
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured in PrintReport : {1} ", method, ex.Message);
            }
            return true;
        }
        #endregion
    }
}
