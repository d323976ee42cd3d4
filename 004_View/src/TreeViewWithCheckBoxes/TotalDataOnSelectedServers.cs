/*
 * Keeps a running total of data in bytes and mirrors it as a gigabyte figure for binding. Setting
 * TotalDataInBytes converts the bytes through View.HelperClass.ConvertBytesToFormatWithPrecision
 * and assigns TotalDataInGB. A byte change therefore raises two PropertyChanged notifications,
 * first for the GB value and then for the bytes value.
 */
using View.Structures;
using System.ComponentModel;
using TreeViewWithCheckBoxes;

namespace TreeViewWithCheckBoxes
{
    class TotalDataOnSelectedServers : INotifyPropertyChanged
    {
        private double _totalDataInGB;
        private ulong _totalDataInBytes;
        
        public double TotalDataInGB
        {
            get
            {
                return _totalDataInGB;
            }
            set
            {
                _totalDataInGB = value;
                OnPropertyChanged("TotalDataInGB");
            }
        }

        public ulong TotalDataInBytes
        {
            get
            {
                return _totalDataInBytes;
            }
            set
            {
                _totalDataInBytes=value;

                double gb = 0;

                // gb starts at 0 and is overwritten through the out parameter. The GB setter below
                // raises its own notification before the bytes notification that follows.
                View.HelperClass.ConvertBytesToFormatWithPrecision(_totalDataInBytes, BYTES_FORMAT.GB, out gb);
                TotalDataInGB = gb; 
                OnPropertyChanged("TotalDataInBytes");
            }
        }


        
        #region INotifyPropertyChanged Members


        protected void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));

            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

#endregion


    }
}
