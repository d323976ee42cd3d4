/*
 * Builds the capacity report page of the wizard from a capacity data model. InitPage takes the
 * front-end total, wraps the model's detail table in a view grouped by server, and fills that
 * table with one row per valid file-system resource of each valid computer. The totals are exposed
 * as formatted strings. The view model itself is handed to ReportHelper to view, save or print the
 * report, so its public properties feed that report. CancelAndCleanup closes the remote
 * connections still held by the model's computers.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WrapLogger;
using View.Wizard.Command;
using Resources;
using View.Structures;
using View.Wizard.ViewModel;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using System.Windows.Media.Imaging;

namespace View.Wizard.Capacity
{
    class CapacityReportViewModel : WizardPageViewModelBase
    {
        #region Private Member
        private View.Structures.PartnerInfo _partnerInfo;
        private CapacityDataModel _capacityData;
        private ListCollectionView _computerCapacityDetailsTableView;
        /// <summary>
        /// Front-end capacity in GB, copied from the data model in InitPage; both total strings
        /// read it, so they show 0 until InitPage has run.
        /// </summary>
        private double _totalUsedSpaceInGB;
        #endregion

        #region RelayCommand
        private RelayCommand _viewCapacityReportCommand;
        private RelayCommand _saveCapacityReportCommand;
        private RelayCommand _printCapacityReportCommand;
        #endregion
        public string TotalUsedSpaceInGB
        {
            get
            {
                // The raw double is printed as it is, for example 1536.5 becomes "1536.5 GB".
                return string.Format("{0} GB", _totalUsedSpaceInGB);
            }
        }

        public string TotalFrontEndTB
        {
            get
            {
                // Divides by 1024 and rounds to two decimals by formatting and parsing back, so
                // trailing zeros drop: 1536.5 GB gives 1.50048828125, then "1.50", then 1.5, shown
                // as "1.5 TB"; 2048 GB gives "2 TB".
                double frontEndInTB = _totalUsedSpaceInGB / 1024.0f;
                frontEndInTB = double.Parse(frontEndInTB.ToString("#0.00"));
                return string.Format("{0} TB", frontEndInTB);
            }
        }

        /// <summary>
        /// Set only by PrepareCapacityReport, to the number of valid computers that had at least
        /// one resource, whether or not any of those resources produced a row.
        /// </summary>
        public uint TotalSelectedServers { get; set; }

        #region Constructor
        /// <summary>
        /// Only stores the data and partner info and sets which wizard controls are hidden; the
        /// report itself is built later in InitPage.
        /// </summary>
        public CapacityReportViewModel(CapacityDataModel capacityData, View.Structures.PartnerInfo partnerInfo)
        {
            _partnerInfo = partnerInfo;
            HideLeftPanel = false;
            HideHomeButton = true;
            HideSettingsButton = true;
            HideToolPanel = true;
            HideCancelButton = true;
            HideBackButton = false;
            _capacityData = capacityData;
            ContextID = Constants.ContextIDs.CR_ReportPage;
        }
        #endregion
        #region Overriden Properties and Methods
        /// <summary>
        /// Each call takes the current front-end total, builds a fresh view over the table's
        /// default view and rebuilds the rows, so a revisit reflects the current computer list.
        /// </summary>
        internal override void InitPage()
        {
            _totalUsedSpaceInGB = _capacityData.FrontEndCapacity;

            _computerCapacityDetailsTableView = new ListCollectionView(_capacityData.ComputerCapacityDetailsTable.DefaultView);
            // Rows are grouped by the value of their Server column.
            _computerCapacityDetailsTableView.GroupDescriptions.Add(new PropertyGroupDescription("Server"));
            PrepareCapacityReport();
            // Makes the view re-read the table after PrepareCapacityReport cleared and re-added
            // its rows.
            _computerCapacityDetailsTableView.Refresh();
        }

        #endregion

        #region Properties
        public string Partner
        {
            get
            {
                // Pads the name with a space on each side, as Company does below.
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

        public ListCollectionView ComputerCapacityItemsView
        {
            get { return _computerCapacityDetailsTableView; }
        }
        #endregion

        //This method relies on the _capacityData object which holds a live list of computers that was selected for capacity estimation.
        // The table is created every time this method is called not maintained as a snapshot. so calling it will recreate the report
        public void PrepareCapacityReport()
        {
            string method = this.ToString() + "::PrepareCapacityReport";
            try
            {
                // Columns are added only while the table has none, so repeated calls reuse the
                // existing schema instead of adding duplicate columns; every column holds strings.
                if (_capacityData.ComputerCapacityDetailsTable.Columns.Count == 0)
                {
                    //Add columns first.
                    foreach (string colName in Constants.USEDSPACE_SERVER_COLNAMES)
                    {
                        _capacityData.ComputerCapacityDetailsTable.Columns.Add(colName, typeof(string));
                    }
                }
                //Reset all rows in the table and create from new.
                _capacityData.ComputerCapacityDetailsTable.Clear();
                // Counted locally and published only after the loop, so an exception part way
                // leaves TotalSelectedServers at its previous value and the table with only the
                // rows added before the failure.
                uint selectedServers = 0;
                foreach (ComputerDetails_Item comp in _capacityData.ComputerItemsCollection)
                {
                    // Computers not in the VALID state, or valid with an empty resource list, fail
                    // both checks and are skipped without a log entry.
                    if ((comp.State == MACHINE_STATE.VALID) && (comp.ResourceDetails == null))
                    {
                        Log.LogMessage(LogLevel.DEBUG, "{0} - For {1} no resources were selected for scan so skipping from report.", method, comp.Name);
                        continue; //no need to show this one in report.
                    }
                    if((comp.State == MACHINE_STATE.VALID) && (comp.ResourceDetails != null) && (comp.ResourceDetails.Count > 0))
                    {
                        selectedServers++;
                        foreach (ResourceDetails_Item resInfo in comp.ResourceDetails)
                        {
                            // Only valid resources whose OSID is the file-system value become
                            // rows; other resource types of a counted computer add nothing.
                            if (resInfo.IsValid && (resInfo.OSID == (int)RESOURCE_OSID.FILESYSTEM)) // if Resource is FileSystem
                            {
                                DataRow dr = _capacityData.ComputerCapacityDetailsTable.NewRow();
                                // Cells are set by position, so the first four column names are
                                // read as computer name, type label, resource name and size.
                                dr[0] = comp.Name;
                                dr[1] = "File System";
                                dr[2] = resInfo.Name;
                                //Accuracy is important.
                                string finalSizeString = BYTES_FORMAT.GB.ToString();
                                double finalSize = 0.0;
                                // finalSize receives the size in GB; a size that comes out as zero
                                // at that precision leads into the fallback below.
                                HelperClass.ConvertBytesToFormatWithPrecision(resInfo.Size, BYTES_FORMAT.GB, out finalSize);
                                //When size of resource is around few MB, there can be loss of precision while converting it to GB.
                                //so if for the CAS size is coming as zero, we need to use some size format so that CAS shows size of resource as non zero sizes.
                                if (finalSize == 0.0)
                                {
                                    BYTES_FORMAT resourceSizeFormat;
                                    // In the fallback the helper chooses the unit and returns it,
                                    // so a small resource is shown in that unit instead of as 0
                                    // GB.
                                    HelperClass.ConvertBytesWithPrecision(resInfo.Size, out finalSize, out resourceSizeFormat);
                                    finalSizeString = resourceSizeFormat.ToString();
                                }
                                // The cell holds text made of the number and the unit name, such
                                // as "12.5 GB".
                                dr[3] = string.Format("{0} {1}", finalSize, finalSizeString);
                                _capacityData.ComputerCapacityDetailsTable.Rows.Add(dr);
                            }
                        }
                    }
                }
                TotalSelectedServers = selectedServers;
            }
            catch (System.Exception ex)
            {
                // Only the message is logged; the caller gets no signal, and the table and count
                // stay as they were when the exception occurred.
                Log.LogMessage(LogLevel.ERROR, "{0} : exception occurred - {1}", method, ex.Message);
            }
        }

        #region Commands
        public ICommand ViewCapacityReportCommand
        {
            get
            {
                if (_viewCapacityReportCommand == null)
                {
                    // Created once on first read and reused afterwards; no can-execute delegate is
                    // passed, as with the save and print commands.
                    _viewCapacityReportCommand = new RelayCommand(() => this.ViewCapacityReport());
                }
                return _viewCapacityReportCommand;
            }
        }
        public ICommand SaveCapacityReportCommand
        {
            get
            {
                if (_saveCapacityReportCommand == null)
                {
                    _saveCapacityReportCommand = new RelayCommand(() => this.SaveCapacityReport());
                }
                return _saveCapacityReportCommand;
            }
        }
        public ICommand PrintCapacityReportCommand
        {
            get
            {
                if (_printCapacityReportCommand == null)
                {
                    _printCapacityReportCommand = new RelayCommand(() => this.PrintCapacityReport());
                }
                return _printCapacityReportCommand;
            }
        }
        #endregion

        #region Private Methods

        private bool ViewCapacityReport()
        {
            try
            {
                ReportHelper reportHelper = new ReportHelper();
                // The whole view model is handed to ReportHelper, which builds the capacity report
                // document from it.
                FixedDocument completeDoc = reportHelper.GetCapacityReportAsFixedDocument(this);
                DocumentViewer documentViewer = new DocumentViewer();
                documentViewer.Document = completeDoc;
                Window viewHolder = new Window();
                viewHolder.Content = documentViewer;
                viewHolder.Title = Strings.CapacityReportViewerWindow_Title;
                viewHolder.WindowState = WindowState.Maximized;
                // The icon is loaded from the Resources assembly through a pack URI; if that load
                // throws, the catch below runs and no viewer opens.
                viewHolder.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Resources;component/Wizard/Title_Icon.png", UriKind.RelativeOrAbsolute));
                // ShowDialog blocks until the user closes the viewer window, so the method returns
                // only after that.
                viewHolder.ShowDialog();
                viewHolder.Close();
            }
            catch (System.Exception ex)
            {
                string method = "CapacityReportDialogViewModel::ViewReport";
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured in ViewReport : {1} ", method, ex.Message);
            }
            // Returns true even after a logged exception, as the save and print methods do, so
            // callers cannot tell success from failure.
            return true;
        }

        private bool SaveCapacityReport()
        {
            try
            {
                ReportHelper reportHelper = new ReportHelper();

                // The report type tells ReportHelper which report this view model belongs to;
                // ReportPageViewModel passes BEDAT to the same methods.
                reportHelper.SaveReport(this, Structures.REPORT_TYPE.BECAPACITY);

            }
            catch (System.Exception ex)
            {
                string method = "CapacityReportDialogViewModel::SaveCapacityReport";
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured in SaveCapacityReport : {1} ", method, ex.Message);
            }
            return true;
        }

        private bool PrintCapacityReport()
        {
            try
            {
                ReportHelper reportHelper = new ReportHelper();

                reportHelper.PrintReport(this, Structures.REPORT_TYPE.BECAPACITY);
            }
            catch (System.Exception ex)
            {
                string method = "CapacityReportDialogViewModel::PrintCapacityReport";
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured in PrintCapacityReport : {1} ", method, ex.Message);
            }
            return true;
        }
        #endregion
        public string ReportDisplayName
        {
            get
            {
                // Pads the page name with a space on each side, while DisplayName returns it
                // unpadded.
                return string.Format(" {0} ", Strings.PageDisplayName_CapacityReport);
            }
        }
        public override string DisplayName
        {
            get
            {
                return Strings.PageDisplayName_CapacityReport;
            }
        }

        public override string PageHeader
        {
            get
            {
                return Strings.PageHeader_CapacityReport;
            }
        }
        internal override int NextPageIndex()
        {
            //There is no next page;
            return 1;
        }
        internal override bool IsNextPageValid()
        {
            // Nothing on the report page blocks moving on.
            return true;
        }

        internal override void CancelAndCleanup()
        {
            string strCancelAndCleanup = "CapacityReportPageViewModel::CancelAndCleanup";
            try
            {
                // Walks the same computer list that PrepareCapacityReport reads.
                foreach (ComputerDetails_Item comp in _capacityData.ComputerItemsCollection)
                {
                    if (comp.RemoteConnect != null)
                    {
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            comp.RemoteConnect.WrapDisconnect();
                            comp.RemoteConnect.WrapCleanup();
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", strCancelAndCleanup, comp.Name, cleanupException.Message);
                        }
                        // Cleared after the inner catch, so even a connection that failed to close
                        // is dropped and a later cleanup call skips it.
                        comp.RemoteConnect = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-computer handling, such as the collection
                // itself failing to enumerate.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured while clean up : {1} ", strCancelAndCleanup, ex.Message);
            }
        }
    }
}
