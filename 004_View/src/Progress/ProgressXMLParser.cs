/*
 * Estimates the overall progress of running jobs by polling progress files on disk.
 * ProgressXMLParser builds its list from the resource entries of valid computers and reads each
 * file as XML with current and total elements. PerfProgressParser takes one file per computer that
 * is in the performance-in-progress state and reads it as comma-separated text. Each getter first
 * rereads every file, then sums current and total across the files, so a file that fails to read
 * keeps its last good values. FindTimeRemaining turns an elapsed time and such a percentage into
 * an estimate of the time left.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using View;
using View.Structures;

namespace Progress
{
    class ProgressXMLParser
    {
        /// <summary>
        /// Source of the computer list; it is read only once, in the constructor, to build the file
        /// list.
        /// </summary>
        AnalyzerAlgorithm _dedupcollector;
        /// <summary>
        /// One record per progress file, starting at 0 of 0; ReadAllProgressFiles overwrites these
        /// values in place on each poll.
        /// </summary>
        Collection<ProgressFileRecord> _ProgressFileList;

        public TimeSpan FindTimeRemaining(int timeelapsed, int percentage)
        {
            string szFName = @"ProgressXMLParser::FindTimeRemaining";
            TimeSpan remaining = TimeSpan.FromMilliseconds(0);
            try
            {
                // At 0 percent no rate is known, so the result stays zero instead of dividing by
                // zero.
                if (percentage != 0)
                {
                    // Remaining time is scaled from elapsed time in the same unit, here
                    // milliseconds. At 25 percent after 60000 ms the result is (75 * 60000) / 25 =
                    // 180000 ms. The product is computed in long, so long runs do not wrap.
                    long time_mseconds = ((100L - percentage) * timeelapsed) / percentage;
                    remaining = TimeSpan.FromMilliseconds(time_mseconds);
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and the zero TimeSpan is returned.
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occurred  {1} ", szFName, e.Message);
            }
            return remaining;
        }

        /// <summary>
        /// The file list is fixed here; computers or resources added to the collector later are not
        /// polled.
        /// </summary>
        public ProgressXMLParser(AnalyzerAlgorithm dedupcollector)
        {
            _dedupcollector = dedupcollector;
            _ProgressFileList = new Collection<ProgressFileRecord>();
            InitProgressFileList();
        }

        /// <summary>
        /// Each read rereads every progress file from disk, so the value is current but costs file
        /// I/O.
        /// </summary>
        public int PercentCompleted
        {
            get
            {
                return CalculatePercentCompleted();
            }
        }

        /// <summary>
        /// Gets TotalFiles
        /// </summary>
        public double TotalFiles
        {
            get
            {
                // Sum of the total fields across all files, after a fresh read.
                return CalculateFiles(true);
            }
        }

        /// <summary>
        /// Gets DedupedFiles
        /// </summary>
        public double DedupedFiles
        {
            get
            {
                // Sum of the current fields across all files, after a fresh read.
                return CalculateFiles(false);
            }
        }

        /// <summary>
        /// Initialize Progers File LIst
        /// </summary>
        private void InitProgressFileList()
        {
            foreach (ComputerDetails_Item details in _dedupcollector.AllInformation.ComputerItemsCollection)
            {
                // Computers that are not valid or have no resource details add no files. A
                // resource with an empty path is still kept, and each read of it only logs an
                // error.
                if (details.IsValid && details.ResourceDetails != null)
                {
                    foreach (ResourceDetails_Item resource in details.ResourceDetails)
                    {
                        _ProgressFileList.Add(new ProgressFileRecord(resource.ProgressFilePath, 0, 0));
                    }
                }
            }
        }

        /// <summary>
        /// Calculates Percent Completed
        /// </summary>
        private int CalculatePercentCompleted()
        {
            // Refreshes the records before summing.
            ReadAllProgressFiles();
            double TotalProgress = 0, CurrentProgress = 0;
            foreach (ProgressFileRecord progress in _ProgressFileList)
            {
                CurrentProgress += progress.CurrentProgress;
                TotalProgress += progress.TotalProgress;
            }

            // The cast truncates, so a summed total below 1, including an empty file list, returns
            // 0 and avoids dividing by zero.
            if ((int)TotalProgress == 0)
            {
                return 0;
            }

            // Example: current values 30 and 40 over totals of 100 and 100 give 70 / 200 * 100 =
            // 35. The cast drops any fraction, so 99.9 reports 99.
            return (int)((CurrentProgress / TotalProgress) * 100);
        }

        /// <summary>
        /// CalculateFiles
        /// </summary>
        private double CalculateFiles(bool IsTotalFiles)
        {
            ReadAllProgressFiles();
            double TotalProgress = 0, CurrentProgress = 0;
            foreach (ProgressFileRecord progress in _ProgressFileList)
            {
                CurrentProgress += progress.CurrentProgress;
                TotalProgress += progress.TotalProgress;
            }

            // Same truncating zero-total guard as CalculatePercentCompleted; both counts come back
            // as 0 in that case.
            if ((int)TotalProgress == 0)
            {
                return 0;
            }

            // true returns the summed totals, false the summed current values.
            return (IsTotalFiles) ? TotalProgress : CurrentProgress;
        }

        /// <summary>
        /// Reads All Progress File
        /// </summary>
        private void ReadAllProgressFiles()
        {
            ProgressFileRecord progress;
            foreach (ProgressFileRecord pfRecord in _ProgressFileList)
            {
                progress = ReadProgressFile(pfRecord.ProgressFilePath);
                // A null result, from an empty path or an unreadable file, leaves the record at
                // its previous values, so the sums keep the last good reading.
                if (progress != null)
                {
                    pfRecord.CurrentProgress = progress.CurrentProgress;
                    pfRecord.TotalProgress = progress.TotalProgress;
                }
            }
        }

        /// <summary>
        /// Reads progress file
        /// </summary>
        private ProgressFileRecord ReadProgressFile(string filePath)
        {
            // ToString is not overridden, so the prefix is the full type name.
            string szFName = ToString() + "::ReadProgressFile";

            if (string.IsNullOrEmpty(filePath))
            {
                View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Progess file path passed in Null/Empty..", szFName);
                return null;
            }

            ProgressFileRecord record = null;
            try
            {
                // Loads the whole file; a missing file or malformed XML throws and is handled by
                // the catch below.
                XElement root = XElement.Load(filePath);

                if (root == null) { return record; }

                record = new ProgressFileRecord(filePath, 0, 0);

                // Expects child elements named current and total under the root. A missing element
                // throws on Value, and text that float.Parse rejects in the current culture also
                // throws; both end in the catch.
                record.CurrentProgress = float.Parse(root.Element("current").Value);
                record.TotalProgress = float.Parse(root.Element("total").Value);
            }
            catch (Exception e)
            {
                // Logged as a warning rather than an error, so a file that is briefly unreadable
                // does not set the application's error flag.
                View.Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - Unable to read progress file : {1}", szFName, e.Message);
                return null;
            }

            return record;
        }
    }

    /// <summary>
    /// Uses the same polling scheme as ProgressXMLParser, but for performance runs, with one
    /// plain-text file per computer.
    /// </summary>
    class PerfProgressParser
    {
        View.Wizard.Performance.PerformanceDataModel _perf;
        /// <summary>
        /// One record per tracked computer, starting at 0 of 0 and updated in place on each poll.
        /// </summary>
        Collection<PerfProgressFileRecord> _ProgressFileList;

        public TimeSpan FindTimeRemaining(int timeelapsed, int percentage)
        {
            string szFName = @"PerfProgressParser::FindTimeRemaining";
            TimeSpan remaining = TimeSpan.FromMilliseconds(0);
            try
            {
                if (percentage != 0)
                {
                    // Same formula as ProgressXMLParser.FindTimeRemaining; 50 percent after 120000
                    // ms gives (50 * 120000) / 50 = 120000 ms left.
                    long time_mseconds = ((100L - percentage) * timeelapsed) / percentage;
                    remaining = TimeSpan.FromMilliseconds(time_mseconds);
                }
            }
            catch (Exception e)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occurred  {1} ", szFName, e.Message);
            }
            return remaining;
        }

        public PerfProgressParser(View.Wizard.Performance.PerformanceDataModel p)
        {
            _perf = p;
            _ProgressFileList = new Collection<PerfProgressFileRecord>();
            InitProgressFileList();
        }

        public int PercentCompleted
        {
            get
            {
                return CalculatePercentCompleted();
            }
        }

        /// <summary>
        /// Initialize Progers File LIst
        /// </summary>
        private void InitProgressFileList()
        {
            foreach (View.Structures.ComputerDetails_Item details in _perf.ComputerItemsCollection)
            {
                // Only computers in the performance-in-progress state at construction are tracked;
                // later state changes do not alter the list.
                if (details.State == View.Structures.MACHINE_STATE.PERF_IN_PROGRESS)
                {
                    _ProgressFileList.Add(new PerfProgressFileRecord(details.PerfProgressFilePath, 0, 0));
                }
            }
        }

        /// <summary>
        /// Calculates Percent Completed
        /// </summary>
        private int CalculatePercentCompleted()
        {
            ReadAllProgressFiles();
            double TotalProgress = 0, CurrentProgress = 0;
            foreach (PerfProgressFileRecord progress in _ProgressFileList)
            {
                CurrentProgress += progress.CurrentProgress;
                TotalProgress += progress.TotalProgress;
            }

            // Same truncating zero guard: a summed total below 1 reports 0 percent.
            if ((int)TotalProgress == 0)
            {
                return 0;
            }

            return (int)((CurrentProgress / TotalProgress) * 100);
        }


        /// <summary>
        /// Reads All Progress File
        /// </summary>
        private void ReadAllProgressFiles()
        {
            PerfProgressFileRecord progress;
            foreach (PerfProgressFileRecord pfRecord in _ProgressFileList)
            {
                progress = ReadProgressFile(pfRecord.PerfProgressFilePath);
                // A null from a read failure keeps the last values for that computer.
                if (progress != null)
                {
                    pfRecord.CurrentProgress = progress.CurrentProgress;
                    pfRecord.TotalProgress = progress.TotalProgress;
                }
            }
        }

        /// <summary>
        /// Reads progress file
        /// </summary>
        private PerfProgressFileRecord ReadProgressFile(string filePath)
        {
            string szFName = ToString() + "::ReadPerfProgressFile";

            PerfProgressFileRecord record = null;

            // An empty path is logged at ERROR level, which also sets the application's error
            // flag, and null is returned.
            if (string.IsNullOrEmpty(filePath))
            {
                View.Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Progess file path passed in Null/Empty.", szFName);
            }
            else
            {
                try
                {
                    double Progress = 0, TotalProgress = 0;

                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        // The whole file is read as one text of the form current,total, for
                        // example 40,100.
                        string line = sr.ReadToEnd();

                        // With no comma, IndexOf gives -1 and Substring throws; the catch turns
                        // that into a null result.
                        string szProgress = line.Substring(0, line.IndexOf(','));

                        // Everything after the first comma is the total text. TryParse reads it
                        // with the current culture.
                        string szTotalProgress = line.Substring(line.IndexOf(',') + 1);

                        // The first field is the current progress and the second the total.
                        // TryParse leaves zero in place of text it cannot parse.
                        double.TryParse(szProgress, out Progress);
                        double.TryParse(szTotalProgress, out TotalProgress);

                        View.Log.LogMessage(WrapLogger.LogLevel.INFO, "{0} -Read progress file : {1}", szFName, line);
                    }

                    // The record is built only after the file was read, and it is returned even
                    // when either field parsed as 0.
                    record = new PerfProgressFileRecord(filePath, 0, 0);

                    record.CurrentProgress = Progress;
                    record.TotalProgress = TotalProgress;
                }
                catch (Exception e)
                {
                    // Logged as a warning; record is still null here, so the caller keeps its old
                    // values.
                    View.Log.LogMessage(WrapLogger.LogLevel.WARNING, "{0} - Unable to read progress file : {1}", szFName, e.Message);
                }

            }
            return record;
        }
    }
}
