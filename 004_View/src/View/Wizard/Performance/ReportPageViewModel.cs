/*
 * Backs the report page of a performance wizard. It exposes partner, company, machine metrics,
 * failed machines and grouped test details for XAML binding. Three commands hand this view model
 * to ReportHelper so the report can be shown, saved or printed. InitPage must run before
 * TestDetailListView is read, because that is where the view is built. CancelAndCleanup walks the
 * computers in the shared performance data model to pull remote debug logs and close connections,
 * then archives non-empty perf XML files and deletes the working folder. Exceptions in the
 * commands and in cleanup are logged and not rethrown.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using Forms = System.Windows.Forms;

using View.Wizard.Command;
using View.Wizard.ViewModel;
using View.Structures;
using Resources;
using WrapDLL;

namespace View.Wizard.Performance
{
    /// <summary>
    /// VM for Wizard Report Page
    /// </summary>
    internal class ReportPageViewModel : WizardPageViewModelBase
    {
        /// <summary>
        /// Supplies the partner and company names for the Partner and Company bindings.
        /// </summary>
        PartnerInfo _partnerInfo;
        /// <summary>
        /// Shared data model that supplies the computer list, machine statistics, failures and test
        /// details, and is also cleaned up by CancelAndCleanup.
        /// </summary>
        PerformanceDataModel _performanceData;
        #region Ctor
        /// <summary>
        /// Returns 1 in every case; nothing entered on this page changes which page follows.
        /// </summary>
        internal override int NextPageIndex()
        {
            return 1;
        }

        /// <summary>
        /// Stores both arguments as given and sets the page chrome: back, cancel, tool panel, home
        /// and settings are hidden, while the page number and left panel stay shown.
        /// </summary>
        public ReportPageViewModel(PerformanceDataModel performanceData, PartnerInfo partnerInfo)
        {
            _partnerInfo = partnerInfo;
            HideBackButton  =  true;
            HideCancelButton  = true;
            HidePageNumber =  false;
            HideToolPanel = true;
            HideLeftPanel = false;
            HideHomeButton = true;
            HideSettingsButton = true;
            _performanceData = performanceData;
            ContextID = Constants.ContextIDs.PA_ReportPage;
        }

        #endregion

        #region Implementation of IWizardPageViewModel

        /// <summary>
        /// Display Name of the VM
        /// </summary>
        public override string DisplayName { get { return Resources.Strings.PageDisplayName_Report; } }
        /// <summary>
        /// Pads the header with one space on each side, so a header "X" becomes " X "; Partner and
        /// Company use the same padding.
        /// </summary>
        public string ReportDisplayName { get { return String.Format(" {0} ", Resources.Strings.PageHeader_PerformanceReport); } }

        public override string PageHeader { get { return Resources.Strings.PageHeader_PerformanceReport; } }
        /// <summary>
        /// Checks if the User Inputs on this page are valid
        /// </summary>
        /// <returns></returns>
        internal override bool IsNextPageValid() { return true; }

        /// <summary>
        /// Called when this instance of VM is set as the DataContext of the View
        /// </summary>
        internal override void InitPage()
        {
            // Test details are prepared before the list is wrapped, so the view starts from the
            // prepared list. Each call builds a new view and replaces the one from an earlier
            // call.
            _performanceData.PrepareTestDetails();
            testDetailListView = new ListCollectionView(_performanceData.TestDetailList);
            // The group key is a property name given as a string, so it must match a property on
            // the list items; each item is placed under its TestGroup value.
            testDetailListView.GroupDescriptions.Add(new PropertyGroupDescription("TestGroup"));
            _performanceData.PreparePerformanceAssessment();
        }

        /// <summary>
        /// Called if User cancels the operation in middle of the wizard pages
        /// Do the necessary Cleanups
        /// </summary>
        internal override void CancelAndCleanup()
        {
            const string functionName = "ReportPageViewModel::CancelAndCleanup";
            WrapRemotePushAndExecute remoteConnect;
            string localDebugLogStorePath;
            long returnValue;
            try
            {
                // For each remote PC, pulling the debug logs
                foreach (ComputerDetails_Item item in _performanceData.ComputerItemsCollection)
                {
                    // A machine whose logs fail to copy is logged, and its connection and the
                    // other machines are still cleaned up.
                    try
                    {
                    // A new connection is made for each machine and disposed when the using block
                    // ends. The LogInformation application property is cast to string, so a
                    // non-string value throws InvalidCastException, which the inner catch logs for
                    // that machine.
                    using (remoteConnect = new WrapRemotePushAndExecute(item.Name, item.GetPerfLauncherExeName(), String.Empty, (string)System.Windows.Application.Current.Properties["LogInformation"]))
                    {
                        if (null == remoteConnect)
                        {
                            Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine  {1} ", functionName, item.Name);
                        }
                        // Copy log files to client machine debugLog folder
                        else if (false == item.isLocalMachine)
                        {
                            // Local machines are skipped. For a machine named PC1 the target is
                            // DEBUG_LOGS_LOCAL_PATH followed by "\PC1", created only if it does
                            // not exist yet.
                            localDebugLogStorePath = Constants.DEBUG_LOGS_LOCAL_PATH + @"\" + item.Name;
                            if (false == System.IO.Directory.Exists(localDebugLogStorePath))
                            {
                                System.IO.Directory.CreateDirectory(localDebugLogStorePath);
                            }

                            // A return value of 0 counts as success. The remote debug folder is
                            // deleted only after a successful copy, so a failed copy leaves the
                            // logs on the remote machine.
                            returnValue = remoteConnect.WrapGetRemoteDir(item.GetDebugLogUNCPath(), localDebugLogStorePath);
                            if (0 != returnValue)
                            {
                                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Failed to copy logs folder for computer {1} ", functionName, item.Name);
                            }
                            else
                            {
                                // Delete debug log folder from remote system
                                remoteConnect.WrapDeleteResultDirectory(item.GetDebugLogUNCPath(), true);
                            }
                        }
                    }
                    }
                    catch (Exception copyException)
                    {
                        Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Failed to copy logs for computer {1} : {2} ", functionName, item.Name, copyException.Message);
                    }

                    // Close Connections to UNC Paths
                    if (null != item.RemoteConnect)
                    {
                        // Disconnect comes before cleanup. Nulling the reference afterwards makes
                        // a second cleanup pass skip this machine.
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            item.RemoteConnect.WrapDisconnect();
                            item.RemoteConnect.WrapCleanup();
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", functionName, item.Name, cleanupException.Message);
                        }
                        // This runs even when Disconnect or Cleanup threw, so a failed close is
                        // not retried.
                        item.RemoteConnect = null;
                    }
                }

                // Remove Perf Dir xmls
                Log.LogMessage(WrapLogger.LogLevel.ALWAYS, "{0} - Cleaning up the performance directory containing the perf xmls : {1} ", functionName, Constants.PERF_XML_DIR_PATH);
                // Runs before the archive step below, so the files copied are whatever remains in
                // PERF_XML_DIR_PATH after this call.
                _performanceData.CleanupPerformanceReportData();
                DirectoryInfo perfLogDir = new DirectoryInfo(Constants.BEPT_PERF_LOGS_DIR_PATH);

                if (false == perfLogDir.Exists)
                {
                    // The logs folder is created if missing so the CopyTo calls below have a
                    // target; perfLogDir.ToString() returns the path it was built from.
                    System.IO.Directory.CreateDirectory(Constants.BEPT_PERF_LOGS_DIR_PATH);
                }
                DirectoryInfo perfXmlDir = new DirectoryInfo(Constants.PERF_XML_DIR_PATH);
                // A missing perf XML folder has no files to archive, and the working folder is
                // still deleted below.
                foreach (FileInfo file in perfXmlDir.Exists ? perfXmlDir.GetFiles() : new FileInfo[0])
                {
                    // Zero-length files are not archived. Existing files of the same name in the
                    // logs folder are overwritten.
                    if (file.Length != 0)
                    {
                        file.CopyTo(Path.Combine(perfLogDir.ToString(), file.Name), true);
                    }
                }
                // Recursive delete of the working folder, done last so the archive copy reads the
                // XML files first. If the folder does not exist, Directory.Delete throws and the
                // outer catch logs it.
                System.IO.Directory.Delete(Constants.BEPT_DIR_PATH, true);
            }
            catch (Exception catchException)
            {
                // Any other exception ends the cleanup, and only the exception message is logged.
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured while clean up : {1} ", functionName, catchException.Message);
            }
        }

        #endregion

        #region Command implementations

        /// <summary>
        /// Created on first read and cached in the field, so every binding gets the same instance.
        /// No can-execute check is given, and the bool returned by ViewReport is discarded by the
        /// lambda.
        /// </summary>
        public ICommand ViewReportCommand
        {
            get
            {
                if (null == _viewreportcommand)
                {
                    _viewreportcommand = new RelayCommand(() => { ViewReport(); });
                }
                return _viewreportcommand;
            }
        }

        /// <summary>
        /// Same lazy, cached creation as ViewReportCommand, delegating to SaveReport.
        /// </summary>
        public ICommand SaveReportCommand
        {
            get
            {
                if (null == _savereportcommand)
                {
                    _savereportcommand = new RelayCommand(() => { SaveReport(); });
                }
                return _savereportcommand;
            }
        }

        /// <summary>
        /// Same lazy, cached creation as ViewReportCommand, delegating to PrintReport.
        /// </summary>
        public ICommand PrintReportCommand
        {
            get
            {
                if (null == _printreportcommand)
                {
                    _printreportcommand = new RelayCommand(() => { PrintReport(); });
                }
                return _printreportcommand;
            }
        }
        #endregion

        #region XAML Bindings

        public string Partner { get { return String.Format(" {0} ", _partnerInfo.PartnerName); } }

        public string Company { get { return String.Format(" {0} ", _partnerInfo.CompanyName); } }

        public ObservableCollection<MachinePerformanceStatistics> ML { get { return _performanceData.MachineList; } }

        public ObservableCollection<ComputerDetails_Item> FailureList { get { return _performanceData.UnSuccessfulComputerItemsCollection; } }

        /// <summary>
        /// The failure panel and failure grid are opposites. When FailureList has at least one
        /// item, the grid is shown and the panel collapsed; a null or empty list shows the panel
        /// and collapses the grid. The values are resource strings recomputed on each read.
        /// </summary>
        public string IsFailurePanelVisible { get { if (null != FailureList && FailureList.Count > 0) { return Resources.Strings.Text_Collapsed; } else return Resources.Strings.Text_Visible; } }
        public string IsFailureGridVisible { get { if (null != FailureList && FailureList.Count > 0) { return Resources.Strings.Text_Visible; } else return Resources.Strings.Text_Collapsed; } }
        /// <summary>
        /// Same rule as the failure pair, keyed on the count of ML.
        /// </summary>
        public string IsMetricPanelVisible { get { if (null != ML && ML.Count > 0) { return Resources.Strings.Text_Collapsed; } else return Resources.Strings.Text_Visible; } }
        public string IsMetricGridVisible { get { if (null != ML && ML.Count > 0) { return Resources.Strings.Text_Visible; } else return Resources.Strings.Text_Collapsed; } }
        /// <summary>
        /// Null until InitPage has run.
        /// </summary>
        public ListCollectionView TestDetailListView { get { return testDetailListView; } }
        #endregion

        #region Private

        private RelayCommand _viewreportcommand;
        private RelayCommand _savereportcommand;
        private RelayCommand _printreportcommand;

        /// <summary>
        /// Builds a FixedDocument from this view model and shows it in a DocumentViewer inside a
        /// maximized modal window whose icon is loaded from a pack URI in the Resources assembly.
        /// ShowDialog blocks until the user closes the window. Any exception, including a missing
        /// icon resource, is logged, and true is returned in every case.
        /// </summary>
        private bool ViewReport()
        {
            try
            {
                ReportHelper helper = new ReportHelper();
                FixedDocument document = helper.GetPerformanceReportAsFixedDocument(this);
                DocumentViewer viewer = new DocumentViewer();
                viewer.Document = document;
                Window win = new Window();
                win.Content = viewer;
                win.Title = Resources.Strings.PerformanceReportViewerWindow_Title;
                win.WindowState = WindowState.Maximized;
                win.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources;component/Wizard/Title_Icon.png", UriKind.RelativeOrAbsolute));
                win.ShowDialog();
                win.Close();
            }
            catch (Exception catchException)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured in ViewReport : {1} ", "ReportPageViewModel::ViewReport", catchException.Message);
            }
            return true;
        }

        /// <summary>
        /// ReportHelper decides how and where the report is saved. Failures appear only in the log,
        /// since true is returned either way.
        /// </summary>
        private bool SaveReport()
        {
            try
            {
                ReportHelper helper = new ReportHelper();
                helper.SaveReport(this, REPORT_TYPE.BEPERFORMANCE);
            }
            catch (Exception catchException)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured in SaveReport : {1} ", "ReportPageViewModel::SaveReport", catchException.Message);
            }
            return true;
        }

        /// <summary>
        /// ReportHelper decides how the report is printed. Exceptions are logged, and true is
        /// returned either way.
        /// </summary>
        private bool PrintReport()
        {
            try
            {
                ReportHelper helper = new ReportHelper();
                helper.PrintReport(this, REPORT_TYPE.BEPERFORMANCE);
            }
            catch (Exception catchException)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured in PrintReport : {1} ", "ReportPageViewModel::PrintReport", catchException.Message);
            }
            return true;
        }

        /// <summary>
        /// Backing field for TestDetailListView, assigned only in InitPage.
        /// </summary>
        private ListCollectionView testDetailListView;
        #endregion
    }
}
