/*
 * Projects how much backup storage a retention period needs, starting from one measured
 * deduplication record. The constructor copies the usage settings, which supply the retention
 * period, the daily growth percentage and the backup policy. GetMultiplyFactor turns the retention
 * period into weeks, and GetTotalBackupDataforRetentionPeriod simulates that many weeks of
 * backups. Calculate scales the simulated new data by the measured non-deduplicated share and
 * derives a ratio and percentage from it. CalculatePeriodHeuristics repeats the simulation once
 * per retention unit to build a series. Overflow in checked arithmetic is logged and rethrown;
 * other exceptions are logged and swallowed.
 */
using System;
using System.Collections.Generic;
using WrapLogger;

namespace View
{
    public class Heuristics
    {
        /// <summary>
        /// Holds the copy made in the constructor, so later changes to the caller's object do not
        /// affect these projections.
        /// </summary>
        private View.Structures.Usage_Information _UsageInfo=null;
        public Heuristics(View.Structures.Usage_Information uf)
        {
            _UsageInfo = new View.Structures.Usage_Information(uf);
        }
        /// <summary>
        /// Simulates each week as one full backup followed by six days of growth. For example, take
        /// 1000 MB with a daily rate that works out to 1%. The changes are 10 MB each day, because
        /// the cast truncates 10.1 to 10, so the size grows to 1060. Weekly-incremental gives 1000
        /// + 60 = 1060 MB backed up, and daily-full gives 1000 + 1010 + ... + 1060 = 7210 MB. Dedup
        /// data is 60 MB in both cases.
        /// </summary>
        private View.Structures.DedupMegabytesRecord GetTotalBackupDataforRetentionPeriod(View.Structures.DedupMegabytesRecord ip_dedup_record, ulong retentionPeriodinWeeks)
        {
            const string FUNCTION_NAME = "Heuristics::GetTotalBackupDataforRetentionPeriod";

            if (ip_dedup_record == null)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Invalid input passed", FUNCTION_NAME);
                return new View.Structures.DedupMegabytesRecord();
            }

            View.Structures.DedupMegabytesRecord record = new View.Structures.DedupMegabytesRecord();
            try
            {
                // fullData keeps growing across weeks, so each week's full backup uses the size
                // reached at the end of the week before.
                ulong fullData = ip_dedup_record.ProcessedMegabytes;
                ulong cumulativeDiskFullData = 0;
                ulong cumulativeDiskDedupData = 0;
                Log.LogMessage(LogLevel.DEBUG, "{0} - Initially full data size is {1}", FUNCTION_NAME, cumulativeDiskFullData.ToString());
                // A retention of zero weeks skips the loop and returns zero totals.
                for (ulong weeks = retentionPeriodinWeeks, wk = 0; wk < weeks; ++wk)
                {
                    cumulativeDiskFullData = checked (cumulativeDiskFullData + fullData);
                    Log.LogMessage(LogLevel.DEBUG, "{0} - Full backup done at start of week {1} ", FUNCTION_NAME, wk);

                    // Six days, because the first day of each week is taken by the full backup.
                    for (int dy = 0; dy < 6; ++dy)
                    {
                        // The change is taken from the current size, so growth compounds day by
                        // day.
                        ulong dataChange = checked ((ulong)((_UsageInfo.PercentChangeInData / 100.0 / Constants.DAYS_IN_A_WEEK) * fullData));
                        Log.LogMessage(LogLevel.DEBUG, "{0} - Change in day {1} is {2}", FUNCTION_NAME, dy, dataChange);
                        fullData = checked(fullData + dataChange);
                        Log.LogMessage(LogLevel.DEBUG, "{0} - Cum Actual data size after day {1} is {2}", FUNCTION_NAME, dy, fullData);
                        // Only the changed data counts toward the dedup total, because repeated
                        // full copies add no new unique data.
                        cumulativeDiskDedupData = checked (cumulativeDiskDedupData + dataChange);
                        // A policy that matches neither branch adds nothing per day, so only the
                        // weekly full backups are counted.
                        if (_UsageInfo.BackupPolicy == View.Structures.BACKUP_POLICY.DAILY_FULL_NO_INCREMENTAL)
                        {
                            cumulativeDiskFullData = checked (cumulativeDiskFullData + fullData);
                        }
                        else if (View.Structures.BACKUP_POLICY.WEEKLY_FULL_DAILY_INCREMENTAL == _UsageInfo.BackupPolicy)
                        {
                            cumulativeDiskFullData = checked (cumulativeDiskFullData + dataChange);
                        }
                        Log.LogMessage(LogLevel.DEBUG, "{0} - Total backed up data after Week {1}: day {2} is {3}", FUNCTION_NAME, wk, dy, cumulativeDiskFullData);
                        Log.LogMessage(LogLevel.DEBUG, "{0} - Total dedup data after day Week {1}: day {2} is {3}", FUNCTION_NAME, wk, dy, cumulativeDiskDedupData);
                    }
                }

                // Both totals are written only here, so a non-overflow exception returns a record
                // with default values.
                record.ProcessedMegabytes = cumulativeDiskFullData;
                record.DedupMegabytes = cumulativeDiskDedupData;
            }
            catch (System.OverflowException exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - OverflowException : {1}", FUNCTION_NAME, exception.Message);
                throw exception;
            }
            catch (System.Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception : {1}", FUNCTION_NAME, exception.Message);
            }
            return record;
        }
        /// <summary>
        /// Returns a record with the measured size as ActualMegabytes, the projected total as
        /// ProcessedMegabytes and the projected dedup size, ratio and percentage.
        /// </summary>
        public View.Structures.DedupMegabytesRecord Calculate(View.Structures.DedupMegabytesRecord ip_dedup_record)
        {
            const string FUNCTION_NAME = "Heuristics::Calculate";

            if (ip_dedup_record == null)
            {
                Log.LogMessage(LogLevel.DEBUG, "{0} - Invalid parameters", FUNCTION_NAME);
                return new View.Structures.DedupMegabytesRecord();
            }

            // With no retention, the result is a copy of the input with no projection applied.
            if (null == _UsageInfo || null == _UsageInfo.RetPeriod || 0 == _UsageInfo.RetPeriod.Retention_Value)
            {
                return new View.Structures.DedupMegabytesRecord(ip_dedup_record);
            }

            View.Structures.DedupMegabytesRecord record = new View.Structures.DedupMegabytesRecord();
            try
            {
                Log.LogMessage(LogLevel.DEBUG, "{0} - Actual data size: {1} MB",
                                               FUNCTION_NAME, ip_dedup_record.ProcessedMegabytesString);
                Log.LogMessage(LogLevel.DEBUG, "{0} - Average percentage change/growth is data is : {1}",
                                               FUNCTION_NAME, _UsageInfo.PercentChangeInData.ToString());
                
                record.ActualMegabytes = ip_dedup_record.ProcessedMegabytes;
                View.Structures.DedupMegabytesRecord returnrecord = GetTotalBackupDataforRetentionPeriod(ip_dedup_record, GetMultiplyFactor());

                record.ProcessedMegabytes = returnrecord.ProcessedMegabytes;
                
                Log.LogMessage(LogLevel.DEBUG, "{0} - Total backup data would be : {1} MB", FUNCTION_NAME, record.ProcessedMegabytes);
                Log.LogMessage(LogLevel.DEBUG, "{0} - Actual dedup data is : {1} MB", FUNCTION_NAME, ip_dedup_record.DedupMegabytes);
                Log.LogMessage(LogLevel.DEBUG, "{0} - Assessed Dedup Percent by pdrai is : {1}", FUNCTION_NAME, ip_dedup_record.Deduppercent);
                // The fraction is the share of new data that survives deduplication. It stays at
                // 0.01 when Deduppercent is 100 or more. For example, a Deduppercent of 80 gives a
                // fraction of 0.2.
                double fraction = 0.01;
                if (ip_dedup_record.Deduppercent < 100)
                {
                    fraction = (100 - ip_dedup_record.Deduppercent) / 100;
                }
                else
                {
                    Log.LogMessage(LogLevel.WARNING, "{0} - Dedup Percent is greater than 100, defaulted to 99 percent : {1}", 
                                                   FUNCTION_NAME, ip_dedup_record.Deduppercent);
                }

                Log.LogMessage(LogLevel.DEBUG, "{0} - Fraction change in dedup data: {1}", FUNCTION_NAME, fraction);
                // The measured dedup size plus the scaled growth. For example, 300 MB measured
                // plus 60 MB of simulated changes × 0.2 gives 312 MB.
                record.DedupMegabytes = checked (ip_dedup_record.DedupMegabytes + (ulong)(returnrecord.DedupMegabytes * fraction));
                Log.LogMessage(LogLevel.DEBUG, "{0} - Total dedup backup would be: {1} MB", FUNCTION_NAME, record.DedupMegabytes);
                if (0 != record.DedupMegabytes)
                {
                    // With the example numbers, 7210 / 312 gives a ratio of about 23.1.
                    record.Dedupratio = (double)record.ProcessedMegabytes / (double)record.DedupMegabytes;
                }
                else
                {
                    record.Dedupratio = 1;
                    Log.LogMessage(LogLevel.ERROR, "{0} - Dedup bytes is equal to zero hence to avoid divide-by-zero, defaulting dedup ratio to  : {1}", 
                                                   FUNCTION_NAME, record.Dedupratio);
                }

                // The checked subtraction throws OverflowException if DedupMegabytes exceeds
                // ProcessedMegabytes, and that exception is rethrown. Otherwise the result is the
                // saved share: for example, (1060 − 312) × 100 / 1060 is about 70.6%.
                if (0 != record.ProcessedMegabytes && 0 != checked (record.ProcessedMegabytes - record.DedupMegabytes))
                {
                        record.Deduppercent = (checked (record.ProcessedMegabytes - record.DedupMegabytes) * 100.0) / record.ProcessedMegabytes;
                }
                else
                {
                    record.Deduppercent = 1;
                    Log.LogMessage(LogLevel.WARNING, "{0} - Either Processed bytes equal to zero , hence to avoid divide-by-zero defaulting dedup percent to  : {1}", 
                                                  FUNCTION_NAME, record.Deduppercent);
                }
                Log.LogMessage(LogLevel.DEBUG, "{0} - Dedup Ratio is: {1}", FUNCTION_NAME, record.Dedupratio);
                Log.LogMessage(LogLevel.DEBUG, "{0} - Dedup Percentage is: {1}", FUNCTION_NAME, record.Deduppercent);
       
            }
            catch (System.OverflowException exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - OverflowException : {1}", FUNCTION_NAME, exception.Message);
                throw exception;
            }
            catch (System.Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception : {1}", FUNCTION_NAME, exception.Message);
            }

			return record;
        }

        /// <summary>
        /// Converts Retention_Value to a whole number of weeks. Months are split into whole years,
        /// then quarters, then leftover months, and each part uses its own week constant: 17 months
        /// becomes one year, one quarter and two months. An unrecognized option gives 0 weeks.
        /// </summary>
        private ulong GetMultiplyFactor()
        {
            string FUNCTION_NAME = ToString() + "GetMultiplyFactor";

            ulong multiplyfactor = 0;
            switch (_UsageInfo.RetPeriod.Option)
            {
                case View.Structures.RETENTION_OPTION.WEEKS:
                    multiplyfactor = (ulong)_UsageInfo.RetPeriod.Retention_Value;
                    break;
                case View.Structures.RETENTION_OPTION.MONTHS:
                    int ret = _UsageInfo.RetPeriod.Retention_Value;
                    multiplyfactor = (ulong) (((ret / Constants.MONTHS_IN_YEAR) * Constants.WEEKS_IN_YEAR) + ((ret % Constants.MONTHS_IN_YEAR / Constants.MONTHS_IN_QUARTER) * Constants.WEEKS_IN_QUARTER) + ((ret % Constants.MONTHS_IN_YEAR % Constants.MONTHS_IN_QUARTER) * Constants.WEEKS_IN_MONTH));
                    break;
                case View.Structures.RETENTION_OPTION.YEARS:
                    multiplyfactor = (ulong) (_UsageInfo.RetPeriod.Retention_Value * Constants.WEEKS_IN_YEAR);
                    break;
                default:
                    Log.LogMessage(LogLevel.DEBUG, "{0} - Default case for Retention Period", FUNCTION_NAME);
                    multiplyfactor = 0;
                    break;
            }

            return multiplyfactor;
        }

        /// <summary>
        /// Returns the length of one retention unit in weeks, which is the step size
        /// CalculatePeriodHeuristics uses.
        /// </summary>
        private double GetIncrementValue()
        {
            double incrementValue = 1;
            switch (_UsageInfo.RetPeriod.Option)
            {
                case View.Structures.RETENTION_OPTION.WEEKS:
                    incrementValue = 1;
                    break;
                case View.Structures.RETENTION_OPTION.MONTHS:
                    incrementValue = Constants.WEEKS_IN_MONTH;
                    break;
                case View.Structures.RETENTION_OPTION.YEARS:
                    incrementValue = Constants.WEEKS_IN_YEAR;
                    break;
                default:
                    incrementValue = 1;
                    break; 
            }
            return incrementValue;
        }
        

        /// <summary>
        /// Replaces out_records with one projected record per retention unit, in increasing order
        /// of weeks.
        /// </summary>
        public void CalculatePeriodHeuristics(View.Structures.DedupMegabytesRecord ip_dedup_record, List<View.Structures.DedupMegabytesRecord> out_records)
        {
            const string FUNCTION_NAME = "Heuristics::CalculateWeeklyHeuristics";

            if (ip_dedup_record == null)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Invalid parameters passed", FUNCTION_NAME);
                return;
            }

            if (null == _UsageInfo || null == _UsageInfo.RetPeriod || 0 == _UsageInfo.RetPeriod.Retention_Value)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Invalid parameters passed or retention period is zero.", FUNCTION_NAME);
                return;
            }

            try
            {
                ulong multiplyfactor = GetMultiplyFactor();

                double incrementValue = GetIncrementValue();

                // The first point is one unit in, not week zero.
                double weeks = incrementValue;
           
                out_records.Clear();

                // Truncating weeks means month steps of 4.3 yield 4, 8, 12, 17 weeks. A year of
                // months counts 52 weeks but its steps only 51.6, so the count is capped at one
                // point per retention unit.
                while ((ulong)weeks <= multiplyfactor && out_records.Count < _UsageInfo.RetPeriod.Retention_Value)
                {
                    View.Structures.DedupMegabytesRecord record = new View.Structures.DedupMegabytesRecord();

                    // Each point reruns the simulation from week zero for its own week count.
                    View.Structures.DedupMegabytesRecord returnrecord = GetTotalBackupDataforRetentionPeriod(ip_dedup_record, checked((ulong)weeks));

                    record.ProcessedMegabytes = returnrecord.ProcessedMegabytes;

                    // When Deduppercent is 100 or more, DedupMegabytes keeps the new record's
                    // default value.
                    double fraction = 1;
                    if (ip_dedup_record.Deduppercent < 100)
                    {
                        fraction = (100 - ip_dedup_record.Deduppercent) / 100;
                        record.DedupMegabytes = checked (ip_dedup_record.DedupMegabytes + (ulong)(returnrecord.DedupMegabytes * fraction));
                    }
                    else
                    {
                        Log.LogMessage(LogLevel.WARNING, "{0} - Dedup Percent is greater than 100, defaulted to 99 percent : {1}",
                                                      FUNCTION_NAME, ip_dedup_record.Deduppercent);
                    }

                    out_records.Add(record);

                    weeks += incrementValue;
                }
            }
            catch (System.OverflowException exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - OverflowException : {1}", FUNCTION_NAME, exception.Message);
                throw exception;
            }
            catch (System.Exception exception)
            {
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception : {1}", FUNCTION_NAME, exception.Message);
            }
        }
    }
}
