/*
 * Drives the wizard page that runs the performance assessment and shows its progress. The first
 * InitPage asks the data model to launch the assessment and then starts two background workers.
 * One polls a progress parser and reports a percentage. The other rewrites the progress label
 * every half second with percent, elapsed time and estimated remaining time. When the polling
 * worker ends, its completion handler stops the label ticker, sets the final label and progress,
 * and marks the analysis complete, which enables Next. CancelAndCleanup stops polling, cancels
 * remote assessments, collects remote debug logs, disconnects every machine and tidies local
 * directories.
 */
namespace View.Wizard.Performance
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using View.Wizard.ViewModel;
    using WrapLogger;
    using System.Threading;
    using Resources;
    using System.ComponentModel;
    using Progress;
    using WrapDLL;

    /// <summary>
    /// WizardPage of Performance Analyzer Wizard
    /// </summary>
    internal sealed class PerfAnalyzerPageViewModel : WizardPageViewModelBase, IDisposable
    {
        #region Members
        /// <summary>
        /// Performance assessment data
        /// </summary>
        private PerformanceDataModel _performanceData;
        /// <summary>
        /// Polling worker; when it is started from the UI thread, its ProgressChanged and
        /// RunWorkerCompleted handlers run on that thread, so they can touch bound properties
        /// directly.
        /// </summary>
        private BackgroundWorker bw;
        /// <summary>
        /// Label ticker; it loops until cancelled, and the polling worker's completion handler is
        /// what cancels it.
        /// </summary>
        private BackgroundWorker progmsg;

        /// <summary>
        /// Current progress
        /// </summary>
        private int _PBcurrentProgress;

        /// <summary>
        /// is this page initialized?
        /// </summary>
        private bool bIsInitialized;

        /// <summary>
        /// Text to be displayed above Progress Bar
        /// </summary>
        private string _ProgressBarLabel;

        /// <summary>
        /// Assessment completed successfully and ready for further processing
        /// </summary>
        private bool _bIsAnalysisCompleted;

        /// <summary>
        /// Gets or sets a value indicating whether IsAnalysisCompleted
        /// </summary>
        public bool IsAnalysisCompleted
        {
            get
            {
                return _bIsAnalysisCompleted;
            }

            set
            {
                _bIsAnalysisCompleted = value;
                // Raising the change lets bindings that depend on completion refresh as soon as
                // the flag flips.
                OnPropertyChanged("IsAnalysisCompleted");
                this.IsNextPageValid();
            }
        }
        #endregion

        #region Methods
        #region Movement
        /// <summary>
        /// Index of next page
        /// </summary>
        /// <returns>Returns index of next page</returns>
        internal override int NextPageIndex()
        {
            // Whatever happened during analysis, the next page is always the performance report.
            return (int)WIZARD_PAGES.Performance_Report;
        }
        #endregion
        #endregion
        #region Destructors
        /// <summary>
        /// This destructor will run only if the Dispose method does not get called.
        /// </summary>
        ~PerfAnalyzerPageViewModel()
        {
            // Passing false skips the only branch in Dispose(bool) that does work, so the
            // finalizer releases nothing itself.
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="performanceData">Performance Assesment data</param>
        public PerfAnalyzerPageViewModel(PerformanceDataModel performanceData)
        {
            //Initializing booleans for Base Class
            HideBackButton = true;
            HidePageNumber = false;
            HideToolPanel = true;
            HideLeftPanel = false;
            HideSettingsButton = true;

            // The data model is shared with the workers and with CancelAndCleanup, which all read
            // its completion flag and computer collection.
            _performanceData = performanceData;
            bIsInitialized = false;
            // Going through the property raises a change notification, so Next starts disabled
            // because IsNextPageValid returns this flag.
            IsAnalysisCompleted = false;

            ContextID = Constants.ContextIDs.PA_AnalyzerPage;

            bw = new BackgroundWorker();
            // DoWork runs on a pool thread; the two other handlers are the UI-side halves of the
            // same worker.
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            // Without WorkerReportsProgress, the ReportProgress call in bw_DoWork would throw
            // InvalidOperationException.
            bw.WorkerReportsProgress = true;
            // Needed so CancelAndCleanup can call CancelAsync on this worker.
            bw.WorkerSupportsCancellation = true;

            progmsg = new BackgroundWorker();
            progmsg.DoWork += new DoWorkEventHandler(ProgMsg_DoWork);
            // This worker reports no progress; its DoWork sets ProgressBarLabel directly from its
            // own thread.
            progmsg.WorkerSupportsCancellation = true;
        }

        #region Properties
        /// <summary>
        /// Gets CurrentProgress
        /// </summary>
        public int ProgressBarCurrentProgress
        {
            get
            {
                return _PBcurrentProgress;
            }

            private set
            {
                // The poller reports every cycle, often with the same value, so a notification is
                // raised only on a real change.
                if (_PBcurrentProgress != value)
                {
                    _PBcurrentProgress = value;
                    OnPropertyChanged("ProgressBarCurrentProgress");
                }
            }
        }

        /// <summary>
        /// Gets progressBarLabel
        /// </summary>
        public string ProgressBarLabel
        {
            get
            {
                return _ProgressBarLabel;
            }

            private set
            {
                // String comparison is by value, so an identical label text raises no
                // notification.
                if (_ProgressBarLabel != value)
                {
                    _ProgressBarLabel = value;
                    OnPropertyChanged("ProgressBarLabel");
                }
            }
        }

        /// <summary>
        /// Gets the name of current page
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Strings.PerfProgressBarLabel;
            }
        }

        /// <summary>
        /// To get page header message
        /// </summary>
        public override string PageHeader
        {
            get
            {
                return Strings.PerfPageHeader_Analyze;
            }
        }
        #endregion

        #region Utility methods
        /// <summary>
        /// Validate if the page can be used to navigate to the next page.
        /// Returns true once the analysis is completed.
        /// </summary>
        /// <returns>True if page has valid contents</returns>
        internal override bool IsNextPageValid()
        {
            // Next becomes available only after bw_RunWorkerCompleted sets IsAnalysisCompleted.
            return this.IsAnalysisCompleted;
        }

        /// <summary>
        /// Initializes page when the page is launched
        /// </summary>
        internal override void InitPage()
        {
            // Prefix used in every log line from this method.
            string METHOD = this.ToString() + "::InitPage";

            // Keeps a revisited page from relaunching the assessment, and stops RunWorkerAsync
            // from throwing on a worker that is already busy. The flag is set only after every
            // step succeeds, so a failed attempt is tried again on the next call.
            if (!bIsInitialized)
            {
                try
                {
                    // The wait cursor covers only the launch; the finally block sets it back to
                    // null, the window default, even on failure.
                    Application.Current.MainWindow.Cursor = Cursors.Wait;

                    //Launch Async call to perfAnalyzer
                    _performanceData.LaunchPerfAssessor();
                    bw.RunWorkerAsync();
                    progmsg.RunWorkerAsync();

                    // Initial text; the ticker overwrites it within half a second.
                    ProgressBarLabel = "Assessment started.";

                    bIsInitialized = true;
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so the page stays uninitialized and Next
                    // stays disabled.
                    Log.LogMessage(LogLevel.ERROR, "{0} - Error : {1}", new object[] { METHOD, ex.Message });
                }
                finally
                {
                    Application.Current.MainWindow.Cursor = null;
                }
            }
        }
        #endregion

        private void ProgMsg_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker senderBW = sender as BackgroundWorker;

            DateTime start = DateTime.Now;
            //Estimated time
            DateTime end = DateTime.Now;
            // The end time is the start plus a fixed estimate. For example, if the constant were
            // 600, then after 120 seconds the label would read 00:02:00 elapsed and 00:08:00
            // remaining.
            int sec = Constants.PERF_ASSESSMENT_ESTIMATED_TIME;
            TimeSpan TotalEstTime = TimeSpan.FromSeconds(sec);
            end += TotalEstTime;

            while (!senderBW.CancellationPending)
            {
                // Only the Hours, Minutes and Seconds components are shown, so whole days are
                // dropped. Once the estimate has passed, the remaining components become negative
                // and print with a minus sign.
                TimeSpan te = DateTime.Now - start;
                TimeSpan ted = end - DateTime.Now;
                // ProgressBarCurrentProgress holds the last value delivered by the polling worker.
                ProgressBarLabel = string.Concat(Strings.AnalyzePage_Progress_Percent, ProgressBarCurrentProgress, "%\n",
                    Strings.AnalyzePage_Progress_TimeElapsed,
                    string.Format("{0:00}:{1:00}:{2:00}", te.Hours, te.Minutes, te.Seconds), "\n",
                    Strings.AnalyzePage_Progress_TimeRemaining,
                    string.Format("{0:00}:{1:00}:{2:00}", ted.Hours, ted.Minutes, ted.Seconds));

                // With a half-second refresh, a cancellation request is noticed within about 500
                // ms.
                Thread.Sleep(500);
            }
            // The loop exits only when a cancellation is pending, so this branch always runs and
            // marks the work as cancelled.
            if (senderBW.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker senderBW = sender as BackgroundWorker;
            // The parser reads progress for the assessment tracked by the shared data model;
            // PercentCompleted is sampled once per cycle.
            PerfProgressParser progParse = new PerfProgressParser(_performanceData);

            // The poll interval is in seconds and switches to 5 once progress reaches 95. It is
            // never reset, so it stays at 5 even if a later reading drops.
            int Sleep = 1;
            int progress = 0;

            while (!_performanceData.IsPerfAnalysisCompleted && !senderBW.CancellationPending)
            {
                progress = progParse.PercentCompleted;
                if (progress >= 95)
                { Sleep = 5; }

                // Readings at or below 10 are raised to 10, so the bar never shows less. For
                // example, 3 becomes 10, 40 stays 40, and 97 stays 97 while the interval becomes 5
                // seconds.
                if (progress <= 10)
                {
                    progress = 10;
                }
                bw.ReportProgress(progress);

                // The loop ends when the model reports completion or when cancellation is
                // requested, checked once per interval.
                Thread.Sleep(Sleep * 1000);
            }
            // This writes the backing field, so no notification is raised; the completion handler
            // then sets the label that is shown.
            if (_performanceData.IsPerfAnalysisCompleted)
                _ProgressBarLabel = "Performance assessment completed.";
            // If completion and cancellation coincide, the result is still reported as cancelled.
            if (senderBW.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The setter raises a notification only when the percentage actually changes.
            ProgressBarCurrentProgress = e.ProgressPercentage;
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // this is where you find out about the results of the async operation
            // and do anything that requires interaction with the main thread, e.g.
            // updating the UI.
            // Stops the elapsed and remaining ticker first, so it does not overwrite the final
            // label set below.
            if (progmsg.IsBusy)
            {
                progmsg.CancelAsync();
            }
            // This label is set whether the run completed, was cancelled or failed.
            ProgressBarLabel = "Performance assessment completed. Click Next to view the report.";
            // The bar jumps to 100 after a normal finish or an error. After a cancellation without
            // error, it keeps the last reported value, for example 62.
            if (!e.Cancelled || e.Error != null)
            {
                ProgressBarCurrentProgress = 100;
            }

            // This is set in every outcome, which raises the change and makes IsNextPageValid
            // true.
            this.IsAnalysisCompleted = true;
            // Makes WPF re-query CanExecute on all commands at once, so the Next button enables
            // without waiting for other input.
            CommandManager.InvalidateRequerySuggested();
        }
        #region Movement
        /// <summary>
        /// Move to next page. Overriden from the base class
        /// </summary>
        /// <returns>Next Page</returns>
        internal override bool MoveToNextPage()
        {
            // No extra work is needed before leaving; IsNextPageValid already gates the move.
            return true;
        }
        #endregion

        /// <summary>
        /// Cleanup Function
        /// </summary>
        internal override void CancelAndCleanup()
        {
            string METHOD = ToString() + "::CancelAndCleanup";

            try
            {

                // Cancelling the poller also leads its completion handler to stop the label
                // ticker.
                if (bw.IsBusy)
                {
                    bw.CancelAsync();
                }

                /* Cancel all perfa running on computers */
                string copyParams = "--extract-dir-nodelete";
                WrapRemotePushAndExecute remoteDir;

                foreach (View.Structures.ComputerDetails_Item item in _performanceData.ComputerItemsCollection)
                {

                    // Only machines whose assessment was launched or is still running get the
                    // cancel file and the file cleanup.
                    if ((item.State == View.Structures.MACHINE_STATE.PERF_IN_PROGRESS) || (item.State == View.Structures.MACHINE_STATE.PERF_LAUNCH_SUCCESS))
                    {
                        // Each machine gets its own connection object that pushes the cancel file;
                        // it is disposed in the finally block.
                        remoteDir = new WrapRemotePushAndExecute(item.Name, Constants.CANCEL_PERF_FILE, copyParams, (string)Application.Current.Properties["LogInformation"]);

                        try
                        {
                            if (null == remoteDir)
                            {
                                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine  {1}   ", new object[] { METHOD, item.Name });
                                break;
                            }

                            // A nonzero result means failure; it is logged and the remaining
                            // deletions still run.
                            long HResult = remoteDir.WrapPushExecutableFile();
                            if (0 != HResult)
                            {
                                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to push cancel file for machine discovery on computer: {1}", new object[] { METHOD, item.Name });
                            }
                            // Deletes the output XML, the progress file and then the launcher
                            // directory. A failure in any of these is logged at INFO level and
                            // does not stop the others.
                            HResult = remoteDir.WrapDeleteResultFile(item.GetPerformanceDiscoveryOutputXMLFileName() + ".xml");
                            if (HResult != 0)
                            {
                                Log.LogMessage(LogLevel.INFO, "{0} - Failed to delete xml file {1} from machine {2}", new object[] { METHOD, item.PerfProgressFilePath, item.Name });
                            }
                            HResult = remoteDir.WrapDeleteResultFile(item.GetPERFProgressPath());
                            if (HResult != 0)
                            {
                                Log.LogMessage(LogLevel.INFO, "{0} - Failed to delete progress file {1} from machine {2}", new object[] { METHOD, item.PerfProgressFilePath, item.Name });
                            }
                            HResult = remoteDir.WrapDeleteResultDirectory(item.GetPerfLauncherAbsolutePath(true), true);
                            if (HResult != 0)
                            {
                                Log.LogMessage(LogLevel.INFO, "{0} - Failed to delete  {1} from machine {2}", new object[] { METHOD, item.GetPerfLauncherAbsolutePath(false), item.Name });
                            }
                            remoteDir.WrapCleanup(false);

                        }
                        finally
                        {
                            // The wrapper is disposed even if a step throws. With no catch here,
                            // that exception reaches the outer catch and ends the rest of the
                            // cleanup.
                            if (remoteDir != null)
                            {
                                remoteDir.Dispose();
                            }
                        }
                    }
                }

                /* copy all debug logs */

                WrapRemotePushAndExecute WrapOut;

                // This second pass covers every machine, whatever its state.
                foreach (View.Structures.ComputerDetails_Item item in _performanceData.ComputerItemsCollection)
                {
                    // This wrapper is used only to copy and delete directories, hence the empty
                    // parameters.
                    WrapOut = new WrapRemotePushAndExecute(item.Name, item.GetPerfLauncherExeName(), string.Empty, (string)Application.Current.Properties["LogInformation"]);

                    try
                    {
                        if (null == WrapOut)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Failed to create instance of remote push and execute for machine  {1} ", new object[] { METHOD, item.Name });
                        }
                        else if (!item.isLocalMachine)
                        {
                            // Logs are copied only for remote machines, each into its own
                            // subfolder named after the machine under the local debug log path.
                            string localcopyPath = Constants.DEBUG_LOGS_LOCAL_PATH + "\\" + item.Name;
                            if (!System.IO.Directory.Exists(localcopyPath))
                            {
                                System.IO.Directory.CreateDirectory(localcopyPath);
                            }

                            // The remote log folder is deleted only after a successful copy, so a
                            // failed copy leaves the logs on the machine.
                            long hr = WrapOut.WrapGetRemoteDir(item.GetDebugLogUNCPath(), localcopyPath);

                            if (0 != hr)
                            {
                                Log.LogMessage(LogLevel.ERROR, "{0} - Failed to copy logs folder for computer {1} ", new object[] { METHOD, item.Name });
                            }
                            else
                            {
                                WrapOut.WrapDeleteResultDirectory(item.GetDebugLogUNCPath(), true);
                            }
                        }
                    }
                    catch (Exception copyException)
                    {
                        // The machine's connection and the other machines are still cleaned up.
                        Log.LogMessage(LogLevel.ERROR, "{0} - Failed to copy logs for computer {1} : {2} ", METHOD, item.Name, copyException.Message);
                    }
                    finally
                    {
                        if (WrapOut != null)
                        {
                            WrapOut.Dispose();
                        }
                    }
                    //disconnect all computer
                    if (item.RemoteConnect != null)
                    {
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            // The catch is per machine, so a failed disconnect does not skip the
                            // other machines.
                            item.RemoteConnect.WrapDisconnect();
                            item.RemoteConnect.WrapCleanup();
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", METHOD, item.Name, cleanupException.Message);
                        }
                        // The connection is dropped from the item whether or not closing it
                        // succeeded.
                        item.RemoteConnect = null;
                    }

                }

                //Now clean up perf xml data.
                _performanceData.CleanupPerformanceReportData();

                Log.LogMessage(LogLevel.INFO, "{0} - Cleaning up the performance directory containing the perf xmls : {1} ", new object[] { METHOD, Constants.PERF_XML_DIR_PATH });

                // Directory.Move throws if the destination already exists; the outer catch then
                // logs it and the delete below is skipped.
                System.IO.Directory.Move(Constants.PERF_XML_DIR_PATH, Constants.BEPT_PERF_LOGS_DIR_PATH);
                // This runs only after the move succeeds, and the recursive flag removes the
                // directory with all its contents.
                System.IO.Directory.Delete(Constants.BEPT_DIR_PATH, true);
            }
            catch (Exception ex)
            {
                // Any exception here ends the remaining cleanup steps; it is logged but not
                // rethrown.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured {1} ", new object[] { METHOD, ex.Message });
            }
        }

        /// <summary>
        /// Dispose these objects
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            //Dispose(TRUE) is already called, so we don't need to do a full cleanup anymore.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both fields are set to null after disposal, so a repeated Dispose call does nothing;
        /// with disposing false, nothing is released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (progmsg != null)
                {
                    progmsg.Dispose();
                    progmsg = null;
                }
                if (bw != null)
                {
                    bw.Dispose();
                    bw = null;
                }
            }
        }
    }
}
