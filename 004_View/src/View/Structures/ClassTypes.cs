/*
 * Defines the plain data holders the view layer uses: retention periods, deduplication size
 * records, usage details, chart items, per-resource dedup info, column name/index pairs, progress
 * file records and partner details. Most are property bags whose string properties build display
 * text with String.Format. DedupMegabytesRecord is the only one with real behavior: it stores
 * megabyte counts, and format() converts them into display units through HelperClass. A flag stops
 * repeated calls from scaling numbers that were already converted. The copy constructors of
 * DedupMegabytesRecord and Usage_Information build separate objects, so the copy never shares a
 * Retention_Period with its source.
 */
namespace View.Structures
{
    using System;
    using System.Windows.Media;
    using System.Windows;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Pairs a count with a RETENTION_OPTION unit; the default constructor leaves Retention_Value
    /// at 0 and Option at the enum's default value.
    /// </summary>
    public class Retention_Period
    {
        public RETENTION_OPTION Option
        {
            get;
            set;
        }
        public int Retention_Value
        {
            get;
            set;
        }
        public string RetentionPeriodString
        {
            get
            {
                // Puts the number first and then the enum member name, so a value of 30 gives "30
                // " followed by the Option name.
                return String.Format("{0} {1}", Retention_Value, Option.ToString());
            }
        }
        public Retention_Period()
        {
        }
        public Retention_Period(RETENTION_OPTION opt, int rval)
        {
            Option = opt;
            Retention_Value = rval;
        }
    }

    /// <summary>
    /// Holds deduplication sizes. They start as megabytes, but after format() the numbers are in
    /// whatever unit _bytesFormat and _actualbytesFormat record.
    /// </summary>
    public class DedupMegabytesRecord 
    {
        // private vars
        private UInt64 _actualMegabytes;
        private UInt64 _processedMegabytes;
        private UInt64 _dedupMegabytes;
        private double _dedupratio;
        private double _deduppercent;
        private BYTES_FORMAT _bytesFormat;
        /// <summary>
        /// Kept apart from _bytesFormat because the actual size is converted on its own, while
        /// processed and dedup sizes share one unit.
        /// </summary>
        private BYTES_FORMAT _actualbytesFormat;
        /// <summary>
        /// Set by format() so a second call does not rescale values that are no longer megabytes.
        /// </summary>
        private bool _formated;

        public UInt64 ActualMegabytes
        {
            get
            {
                return _actualMegabytes;
            }
            set
            {
                _actualMegabytes = value;
            }
        }
        public UInt64 ProcessedMegabytes
        {
            get
            {
                return _processedMegabytes;
            }
            set
            {
                _processedMegabytes = value;
            }
        }
        public UInt64 DedupMegabytes
        {
            get
            {
                return _dedupMegabytes;
            }
            set
            {
                _dedupMegabytes = value;
            }
        }
        public Double Dedupratio
        {
            get
            {
                return _dedupratio;
            }
            set
            {
                _dedupratio = value;
            }
        }
        public Double Deduppercent
        {
            get
            {
                return _deduppercent;
            }
            set
            {
                _deduppercent = value;
            }
        }
        /// <summary>
        /// Setting this changes only the unit label used by the processed and dedup strings; the
        /// stored numbers are not rescaled.
        /// </summary>
        public BYTES_FORMAT BytesFormat
        {
            get
            {
                return _bytesFormat;
            }
            set
            {
                _bytesFormat = value;
            }
        }
        /// <summary>
        /// True makes format() skip conversion. False lets format() convert the current values
        /// again, treating them as megabytes.
        /// </summary>
        public bool Formated
        {
            get
            {
                return _formated;
            }
            set
            {
                _formated = value;
            }
        }
        /// <summary>
        /// Uses _actualbytesFormat, which has no public property and is set only by format(), the
        /// copy constructor or a reset.
        /// </summary>
        public string ActualMegabytesString
        {
            get
            {
                return string.Format("{0} {1}", _actualMegabytes.ToString(), _actualbytesFormat.ToString());
            }
        }
        public string ProcessedMegabytesString
        {
            get
            {
                return string.Format("{0} {1}", _processedMegabytes.ToString(), _bytesFormat.ToString());
            }
        }
        public string DedupMegabytesString
        {
            get
            {
                return string.Format("{0} {1}", _dedupMegabytes.ToString(), _bytesFormat.ToString());
            }
        }
        public string DedupratioString
        {
            get
            {
                // One decimal place followed by ":1", so a ratio of 2.36 shows as "2.4:1".
                return string.Format("{0:0.0}:1", _dedupratio);
            }
        }
        public string DeduppercentString
        {
            get
            {
                // One decimal place with a percent sign, so 42.27 shows as "42.3%".
                return string.Format("{0:0.0}%", _deduppercent);
            }
        }

        /// <summary>
        /// Starts every count at zero in MB and unformatted, the same state that
        /// ClearDedupMegabytesRecord restores.
        /// </summary>
        public DedupMegabytesRecord() 
        {
            _actualMegabytes = 0;
            _processedMegabytes = 0;
            _dedupMegabytes = 0;
            _dedupratio = 0;
            _deduppercent = 0.00;
            _bytesFormat = BYTES_FORMAT.MB;
            _actualbytesFormat = BYTES_FORMAT.MB;
            _formated = false;
        }
        /// <summary>
        /// Copies the formatted flag and both unit fields too, so a copy of a formatted record will
        /// not be converted a second time.
        /// </summary>
        public DedupMegabytesRecord(DedupMegabytesRecord dr)
        {
            _actualMegabytes = dr._actualMegabytes;
            _processedMegabytes = dr.ProcessedMegabytes;
            _dedupMegabytes = dr.DedupMegabytes;
            _dedupratio = dr.Dedupratio;
            _deduppercent = dr.Deduppercent;
            _bytesFormat = dr._bytesFormat;
            _actualbytesFormat = dr._actualbytesFormat;
            _formated = dr._formated;           
        }
        /// <summary>
        /// Does nothing once the record is formatted. Otherwise the dedup figure picks its own
        /// unit, the processed figure is forced into that same unit, and the actual figure picks
        /// its unit independently.
        /// </summary>
        public void format()
        {
            if (!_formated)
            {
                UInt64 nResult = 0;
                BYTES_FORMAT fResult;
                // The dedup figure must be converted first, because the unit it yields in fResult
                // drives the processed conversion below.
                HelperClass.ConvertMegabytes(_dedupMegabytes, out nResult, out fResult);
                _dedupMegabytes = nResult;
                _bytesFormat = fResult;
                // Converting into the dedup unit keeps ProcessedMegabytesString and
                // DedupMegabytesString under one shared label.
                HelperClass.ConvertMegaBytesToFormat(_processedMegabytes, fResult, out nResult);
                _processedMegabytes = nResult;

                // nResult and fResult are reused here, overwriting the dedup results that were
                // already stored in the fields above.
                HelperClass.ConvertMegabytes(_actualMegabytes, out nResult, out fResult);
                _actualMegabytes = nResult;
                _actualbytesFormat = fResult;

                _formated = true;
                
            }
        }
        /// <summary>
        /// Returns the record to its constructor state, so format() will convert freshly assigned
        /// megabyte values again.
        /// </summary>
        public void ClearDedupMegabytesRecord()
        {
            _actualMegabytes = 0;
            _processedMegabytes = 0;
            _dedupMegabytes = 0;
            _dedupratio = 0;
            _deduppercent = 0.00;
            _bytesFormat = BYTES_FORMAT.MB;
            _actualbytesFormat = BYTES_FORMAT.MB;
            _formated = false;
        }
    }

    /// <summary>
    /// Bundles backup policy, data change rate, retention and partner/company names.
    /// </summary>
    public class Usage_Information
    {
        public BACKUP_POLICY BackupPolicy
        {
            get;
            set;
        }
        public int PercentChangeInData
        {
            get;
            set;
        }
        public Retention_Period RetPeriod
        {
            get;
            set;
        }
        public string BackupPolicyString
        {
            get
            {
                // The policy text comes from HelperClass.GetPolicyString, not from the enum name.
                return HelperClass.GetPolicyString(BackupPolicy);

            }
        }
        public string PercentChangeInDataString
        {
            get
            {
                // A change of 15 displays as "15 %", with a space before the sign.
                return String.Format("{0} %", PercentChangeInData);
            }
        }

        public string PartnerName
        {
            get;
            set;
        }
        
        public string CompanyName
        {
            get;
            set;
        }


        public Usage_Information()
        {

            // RetPeriod is created up front so reads of it and the copy constructor can
            // dereference it. The names stay null.
            RetPeriod = new Retention_Period() ;
        }
        /// <summary>
        /// Requires uinfo.RetPeriod to be non-null, and builds a fresh Retention_Period from its
        /// two values.
        /// </summary>
        public Usage_Information(Usage_Information uinfo)
        {
            BackupPolicy = uinfo.BackupPolicy ;
            PercentChangeInData = uinfo.PercentChangeInData;
            RetPeriod = new Retention_Period(uinfo.RetPeriod.Option, uinfo.RetPeriod.Retention_Value);
            PartnerName = uinfo.PartnerName ;
            CompanyName = uinfo.CompanyName ;
        }
    }

    /// <summary>
    /// One chart slice: a label, a byte count and a brush; the first two constructors leave
    /// FavoriteColor null.
    /// </summary>
    public class GlobalChartData_Item
    {
        public string Name
        {
            get;
            set;
        }
        public UInt64 Bytes
        {
            get;
            set;
        }
        public Brush FavoriteColor
        {
            get;
            set;
        }
        public GlobalChartData_Item()
        {
        }
        public GlobalChartData_Item(string name, UInt64 bytes)
        {
            Name = name;
            Bytes = bytes;
        }
        public GlobalChartData_Item(string name, UInt64 bytes, Brush coloredBrush)
        {
            Name = name;
            Bytes = bytes;
            FavoriteColor = coloredBrush;
        }
    }

    /// <summary>
    /// Dedup results for one resource. Both DedupMegabytesRecord properties stay null until
    /// assigned.
    /// </summary>
    public class GlobalResourceDedupInfo_Item
    {

        public int OSID
        {
            get;
            set;
        }

        public string ResourceName
        {
            get;
            set;
        }

        public DedupMegabytesRecord ResourceHeuDedupInfo
        {
            get;
            set;
        }
        
        public DedupMegabytesRecord ResourceDedupInfo
        {
            get;
            set;
        }
        
        public ObservableCollection<GlobalChartData_Item> ResourceChartData
        {
            get;
            set;
        }
        
        public GlobalResourceDedupInfo_Item()
        {
            // The collection is created here so chart items can be added straight away; an
            // ObservableCollection raises change notifications as items are added or removed.
            ResourceChartData = new ObservableCollection<GlobalChartData_Item>();
        }

    }

    /// <summary>
    /// Links a column name to its numeric index.
    /// </summary>
    public class ColumnNameIndexRecord
    {
        public string ColName
        {
            get;
            set;
        }

        public int ColIndex
        {
            get;
            set;
        }

        public ColumnNameIndexRecord(string cname, int cidx)
        {
            ColName = cname;
            ColIndex = cidx;
        }
    }

    /// <summary>
    /// A progress file path with current and total progress values; neither value is range-checked.
    /// </summary>
    public class ProgressFileRecord
    {
        public string ProgressFilePath
        {
            get;
            set;
        }

        public double CurrentProgress
        {
            get;
            set;
        }

        public double TotalProgress
        {
            get;
            set;
        }

        public ProgressFileRecord(string path, double current, double total)
        {
            ProgressFilePath = path;
            CurrentProgress = current;
            TotalProgress = total;
        }
    }

    /// <summary>
    /// Same shape as ProgressFileRecord; only the path property's name differs.
    /// </summary>
    public class PerfProgressFileRecord
    {
        public string PerfProgressFilePath
        {
            get;
            set;
        }

        public double CurrentProgress
        {
            get;
            set;
        }

        public double TotalProgress
        {
            get;
            set;
        }

        public PerfProgressFileRecord(string path, double current, double total)
        {
            PerfProgressFilePath = path;
            CurrentProgress = current;
            TotalProgress = total;
        }
    }

    public class PartnerInfo
    {
        public string PartnerName
        {
            get;
            set;
        }
        public string CompanyName
        {
            get;
            set;
        }
        /// <summary>
        /// Names default to empty strings here, whereas the default Usage_Information leaves its
        /// names null.
        /// </summary>
        public PartnerInfo()
        {
            PartnerName = "";
            CompanyName = "";
        }
        public PartnerInfo(string partner, string company)
        {
            PartnerName = partner;
            CompanyName = company;
        }
    }

}
