/*
 * Drives the analysis step of the wizard. InitPage launches the collector once and then starts two
 * background workers that poll the collector's progress. bw reports a percentage in a sleeping
 * loop until the collector says the analysis is done, and then calls PrepareToUsagePage. progmsg
 * rebuilds a multi-line status label every second, showing elapsed time and estimated remaining
 * time. When bw ends, its completion handler cancels progmsg, sets the final label and progress,
 * and sets IsAnalysisCompleted, which IsNextPageValid returns. CancelAndCleanup cancels bw, runs
 * the collector's registry cleanup and closes each remote connection.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using Progress;
using View.Structures;
using Resources;using WrapLogger;
using System.Threading;
using TreeViewWithCheckBoxes;
namespace View.Wizard.ViewModel
{
    public sealed class AnalyzerPageViewModel : WizardPageViewModelBase,IDisposable
    {
        /// <summary>
        /// Supplied by the constructor. Both workers read its progress and completion flag, and
        /// CancelAndCleanup walks its computer list.
        /// </summary>
        private AnalyzerAlgorithm dedupcollector;
        private BackgroundWorker bw;
        private BackgroundWorker progmsg;

        private int _PBcurrentProgress;
        /// <summary>
        /// Lets InitPage run its launch sequence at most once. It becomes true only after the
        /// collector and both workers were started without an exception.
        /// </summary>
        private bool bIsInited;
        private string _ProgressBarLabel;
        private bool _bIsAnalysisCompleted;

        public bool IsAnalysisCompleted
        {
            get { return _bIsAnalysisCompleted; }
            set
            {
                _bIsAnalysisCompleted = value;
                OnPropertyChanged("IsAnalysisCompleted");
                IsNextPageValid();
            }
        }
        internal override int NextPageIndex()
        {
            // Always returns 1, whatever the page's state.
            return 1;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AnalyzerPageViewModel()
        {
            // Runs from the finalizer with disposing false, so the workers are not touched there;
            // only the explicit Dispose releases them.
            Dispose(false);
        }

        /// <summary>
        /// Initializes a new instance of the AnalyzerPageViewModel class.
        /// </summary>
        public AnalyzerPageViewModel(AnalyzerAlgorithm dc)
        {

            HideBackButton = true;
            HidePageNumber = false;
            HideToolPanel = true;
            HideLeftPanel = false;
            HideSettingsButton = true;
            dedupcollector = dc;
            bIsInited = false;
            // Set through the property so bindings are notified and Next starts disabled.
            IsAnalysisCompleted = false;
            ContextID = Constants.ContextIDs.DA_AnalyzerPage;
            // bw follows analysis progress and both reports progress and accepts cancellation;
            // progmsg only produces the label text and accepts cancellation, but reports no
            // progress.
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            progmsg = new BackgroundWorker();
            progmsg.DoWork += new DoWorkEventHandler(ProgMsg_DoWork);
            progmsg.WorkerSupportsCancellation = true;

        }

        public int ProgressBarCurrentProgress
        {
            get
            {
                return _PBcurrentProgress;
            }
            private set
            {
                // Only a changed value raises PropertyChanged, so repeated reports of the same
                // percentage cause no notification.
                if (_PBcurrentProgress != value)
                {
                    _PBcurrentProgress = value;
                    OnPropertyChanged("ProgressBarCurrentProgress");
                }
            }
        }

        public string ProgressBarLabel
        {
            get
            {
                return _ProgressBarLabel;
            }
            private set
            {
                if (_ProgressBarLabel != value)
                {
                    _ProgressBarLabel = value;
                    OnPropertyChanged("ProgressBarLabel");
                }
            }
        }

        public override string DisplayName
        {
            get
            {
                return Strings.PageDisplayName_DedupAnalyzer;
            }
        }

        public override string PageHeader
        {
            get
            {
                return Strings.PageHeader_Analyze;
            }
        }


        /// <summary>
        /// Next is allowed only once bw_RunWorkerCompleted has set IsAnalysisCompleted.
        /// </summary>
        internal override bool IsNextPageValid()
        {
            return IsAnalysisCompleted;
        }


        /// <summary>
        /// Starts the collector and the progress workers
        /// </summary>
        internal override void InitPage()
        {
            string strContextInfo = ToString() + "::InitPage";
            // Without this guard a second call would relaunch the collector and call
            // RunWorkerAsync on a busy worker, which BackgroundWorker rejects with
            // InvalidOperationException.
            if (!bIsInited)
            {
                try
                {
                    // The wait cursor covers only this synchronous launch. If launching throws,
                    // the finally still resets the cursor, bIsInited stays false, and a later call
                    // tries again.
                    Application.Current.MainWindow.Cursor = Cursors.Wait;

                    dedupcollector.LaunchCollector();
                    bw.RunWorkerAsync();
                    progmsg.RunWorkerAsync();
                    ProgressBarLabel = Strings.AnalyzePage_Progress_AssmStarted;
                    bIsInited = true;
                }
                catch (Exception ex)
                {
                    Log.LogMessage(LogLevel.ERROR, "{0} - Error : {1}", strContextInfo, ex.Message);
                }
                finally
                {
                    Application.Current.MainWindow.Cursor = null;
                }
            }
        }


        private void ProgMsg_DoWork(object sender, DoWorkEventArgs e)
        {
            string strContextInfo = ToString() + "::ProgMsg_DoWork";
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                // Each worker builds its own parser over the same collector.
                Progress.ProgressXMLParser progress = new ProgressXMLParser(dedupcollector);

                //Current time get assigned only at first execution of this thread. This time become starting point hence DateTime.now assigned

                DateTime start = DateTime.Now;
                //Initial Estimation for the end time of exec are based on the total time reqd to complete the analysis

                DateTime end = DateTime.Now;

                int total_time_in_sec;
                // The first end estimate uses the largest resource size at 90 seconds per GiB. For
                // example, a 10 GiB resource gives 900 seconds.
                total_time_in_sec = TotalTimeReqdtoScanInSecs(FindMaxSizeofResource());
                TimeSpan est_time = TimeSpan.FromSeconds(total_time_in_sec);
                end += est_time;

                //This thread will loop indefinetely until cancellation is called
                while (!worker.CancellationPending)
                {
                    //Based on the percentage of Dedup done we calculate end time, whenever this begin worker thread starts
                    if (progress.PercentCompleted != 0)
                    {
                        double totalfilesfound = progress.TotalFiles;
                        double totalfilededuped = progress.DedupedFiles;
                        TimeSpan timedifference = DateTime.Now - start;
                        double timetakentodedup = timedifference.TotalSeconds;
                        // Remaining time is extrapolated from the rate so far. With 1000 files
                        // found, 250 deduped and 60 seconds elapsed, (1000-250)/250*60 gives 180
                        // seconds.
                        double timeremainingfordedup = ((totalfilesfound - totalfilededuped) / totalfilededuped) * (timetakentodedup);
                        TimeSpan remtimeinsec = TimeSpan.FromSeconds((int)timeremainingfordedup);
                        end = DateTime.Now + remtimeinsec;
                    }


                    //Based on the time remaining estimated at each cycle, Progress Msg is get delivered in this thread
                    TimeSpan time_elapsed = DateTime.Now - start;
                    TimeSpan time_remaining = end - DateTime.Now;

                    // Once the estimate has run out, the else branch still shows elapsed time but
                    // prints remaining time as 00:00:00.
                    if (time_remaining.TotalSeconds > 0)
                    {
                        // A zero percentage shows the pushing status text and any other value the
                        // scanning text. Both show ProgressBarCurrentProgress, the value last
                        // reported by bw, not this parser's own figure.
                        if (progress.PercentCompleted != 0)
                        {
                            ProgressBarLabel = Strings.AnalyzePage_Operation_Status + Strings.Text_Scanning + "\n" +
                                                Strings.AnalyzePage_Progress_Percent + ProgressBarCurrentProgress + "%\n" +
                                                Strings.AnalyzePage_Progress_TimeElapsed + string.Format("{0:00}:{1:00}:{2:00}", time_elapsed.Hours, time_elapsed.Minutes, time_elapsed.Seconds) + "\n" +
                                                Strings.AnalyzePage_Progress_TimeRemaining + string.Format("{0:00}:{1:00}:{2:00}", time_remaining.Hours, time_remaining.Minutes, time_remaining.Seconds);

                        }
                        else
                        {
                            ProgressBarLabel = Strings.AnalyzePage_Operation_Status + Strings.Text_Pushing + "\n" +
                                                Strings.AnalyzePage_Progress_Percent + ProgressBarCurrentProgress + "%\n" +
                                                Strings.AnalyzePage_Progress_TimeElapsed + string.Format("{0:00}:{1:00}:{2:00}", time_elapsed.Hours, time_elapsed.Minutes, time_elapsed.Seconds) + "\n" +
                                                Strings.AnalyzePage_Progress_TimeRemaining + string.Format("{0:00}:{1:00}:{2:00}", time_remaining.Hours, time_remaining.Minutes, time_remaining.Seconds);

                        }
                    }
                    else
                    {
                        ProgressBarLabel = Strings.AnalyzePage_Operation_Status + Strings.Text_Scanning + "\n" +
                                            Strings.AnalyzePage_Progress_Percent + ProgressBarCurrentProgress + "%\n" +
                                            Strings.AnalyzePage_Progress_TimeElapsed + string.Format("{0:00}:{1:00}:{2:00}", time_elapsed.Hours, time_elapsed.Minutes, time_elapsed.Seconds) + "\n" +
                                            Strings.AnalyzePage_Progress_TimeRemaining + string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
                    }
                    // The label refreshes once a second. In this class, progmsg is cancelled only
                    // from bw_RunWorkerCompleted, which is the loop's only exit.
                    Thread.Sleep(1000);

                }
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the label loop just stops.
                Log.LogMessage(LogLevel.ERROR, "{0} : exception - {1}", strContextInfo, ex.Message);
            }
        }


        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            string strContextInfo = ToString() + "::bw_DoWork";
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                Progress.ProgressXMLParser progress = new ProgressXMLParser(dedupcollector);

                int percentcompleted = 0;
                int interval;
                // The polling interval is one hundredth of the estimated total time; 900 seconds
                // gives 9. Any estimate under 100 seconds truncates to 0 and falls back to 5.
                interval = TotalTimeReqdtoScanInSecs(FindMaxSizeofResource()) / 100;
                if (interval == 0)
                {
                    interval = 5;
                }
                while (!dedupcollector.IsAnalysisCompleted && !worker.CancellationPending)
                {
                    percentcompleted = progress.PercentCompleted;
                    // Near the end the interval drops to 5 seconds so completion is noticed
                    // sooner, and it never goes back up.
                    if (percentcompleted >= 97)
                    {
                        interval = 5;
                    }
                    // Values of 5 or below are reported as 5, so the bar shows some movement from
                    // the start.
                    if (percentcompleted <= 5)
                    {
                        percentcompleted = 5;
                    }
                    // Each report raises bw_ProgressChanged, which updates
                    // ProgressBarCurrentProgress.
                    bw.ReportProgress(percentcompleted);
                    Thread.Sleep(interval * 1000);
                }
                // Runs only when the loop ended because the collector finished, not on
                // cancellation. It runs on the worker thread, before bw_RunWorkerCompleted.
                if (dedupcollector.IsAnalysisCompleted)
                {
                    dedupcollector.PrepareToUsagePage();
                }

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} : exception - {1}", strContextInfo, ex.Message);
                // Rethrown so that bw_RunWorkerCompleted sees the error in e.Error.
                throw;
            }
        }
        private int TotalTimeReqdtoScanInSecs(ulong max_size)
        {
            //Total time reqd to dedup 1GB is 90  seconds
            ulong one_GB = 1073741824;
            ulong per_GB_time = 90;
            // Multiplying before dividing keeps fractional gigabytes. For example, 1610612736
            // bytes * 90 / 1073741824 gives 135 seconds. The result is truncated and cast to int.
            int total_time_secs = (int)(max_size * per_GB_time / one_GB);
            return total_time_secs;
        }
        private ulong FindMaxSizeofResource()
        {
            ulong max_size = 0;

            // Takes the largest single resource across valid computers, not the sum. Computers
            // without a resource list are skipped, and an empty collection yields 0.
            foreach (ComputerDetails_Item Comp_item in dedupcollector.AllInformation.ComputerItemsCollection)
            {
                if (Comp_item.IsValid && Comp_item.ResourceDetails != null)
                {
                    foreach (ResourceDetails_Item res_item in Comp_item.ResourceDetails)
                    {
                        if (res_item.Size > max_size)
                        {
                            max_size = res_item.Size;
                        }
                    }
                }
            }
            return max_size;
        }
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs for each ReportProgress call from bw_DoWork.
            ProgressBarCurrentProgress = e.ProgressPercentage;
        }
        /// <summary>
        /// function to run when the asynchronous function completes loading.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (progmsg.IsBusy)
            {
                // Stops the label worker once the analysis worker has ended, before the final
                // label is set.
                progmsg.CancelAsync();
            }
            // Change the value of the ProgressBar to 100 to indicate that if it is not cancelled.
            ProgressBarLabel = Strings.ProgressBarLabel;
            // Progress is set to 100 only when the run finished without cancellation or error.
            if (!e.Cancelled && e.Error == null)
            {
                ProgressBarCurrentProgress = 100;
            }

            // This also runs after cancellation, so Next becomes valid then; after an error
            // PrepareToUsagePage has not run, so Next stays disabled.
            IsAnalysisCompleted = (e.Error == null);
            // Makes WPF re-query command CanExecute so the Next button reflects the new state
            // without waiting for further input.
            CommandManager.InvalidateRequerySuggested();

        }


        internal override bool MoveToNextPage()
        {
            // Moving forward needs no extra work from this page.
            return true;
        }

        /// <summary>
        /// Cancels the analysis, launches the registry cleanup and disconnects from the remote computers
        /// </summary>
        internal override void CancelAndCleanup()
        {
            string strContextInfo = ToString() + "::CancelAndCleanup";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", strContextInfo);
            try
            {
                // Cancellation of bw is only requested, not awaited, so bw may still be running
                // when the cleanup below starts. progmsg is not cancelled here.
                if (bw.IsBusy)
                {
                    bw.CancelAsync();
                }

                Log.LogMessage(LogLevel.DEBUG, "{0} - Calling  : dedupcollector.LaunchCleanupReg() ", strContextInfo);
                // Registry cleanup runs whether or not bw was busy.
                dedupcollector.LaunchCleanupReg();
                Log.LogMessage(LogLevel.DEBUG, "{0} - Returned from  : dedupcollector.LaunchCleanupReg() ", strContextInfo);

                foreach (ComputerDetails_Item Comp_item in dedupcollector.AllInformation.ComputerItemsCollection)
                {
                    if (Comp_item.RemoteConnect != null)
                    {
                        // Disconnect, then clean up, then clear the reference so a repeated call
                        // skips this computer.
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            Comp_item.RemoteConnect.WrapDisconnect();
                            Comp_item.RemoteConnect.WrapCleanup();
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", strContextInfo, Comp_item.Name, cleanupException.Message);
                        }
                        Comp_item.RemoteConnect = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch covers the cancel request, the registry cleanup and the
                // iteration itself; a failure there skips the remaining disconnects.
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured {1} ", strContextInfo, ex.Message);
            }
            Log.LogMessage(LogLevel.DEBUG, "{0} - Returned from  : CancelAndCleanup() ", strContextInfo);
        }



        /// <summary>
        /// Dispose function, which disposes progress background worker object and backgroun worker object, if instantiated.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because the workers have already been released.
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            // Only the explicit Dispose path touches the workers. Setting them to null makes a
            // second Dispose do nothing.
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
