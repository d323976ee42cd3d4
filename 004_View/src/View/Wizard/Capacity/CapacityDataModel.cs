/*
 * Holds the capacity wizard's results: a front-end capacity figure, a list of server names whose
 * connection failed, three ObservableCollections of ComputerDetails_Item and three DataTables. The
 * class only stores these values and does nothing with them itself; other code fills and reads
 * them.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Media.Animation;
using View.Structures;
using View.Wizard.Command;
using View.Wizard.ViewModel;
using System.Data.OleDb;

namespace View.Wizard.Capacity
{
    internal class CapacityDataModel
    {
        public double FrontEndCapacity { get; set; }
        public ObservableCollection<string> ConnectionFailedServerList { get; set; }
        public ObservableCollection<ComputerDetails_Item> ComputerItemsCollection { get; set; }
        public DataTable ComputerDeduplicationDetailsTable { get; set; }
        public ObservableCollection<ComputerDetails_Item> ComputerResourceFailureItemsCollection { get; set; }
        public DataTable ComputerResourceFailureDetailsTable { get; set; }

        public ObservableCollection<ComputerDetails_Item> ComputerCapacityItemsCollection { get; set; }
        public DataTable ComputerCapacityDetailsTable { get; set; }

        /// <summary>
        /// Every collection and table starts empty and the capacity starts at 0, so code bound to
        /// these properties can enumerate or add to them without null checks. The DataTables have
        /// no columns until a caller defines them.
        /// </summary>
        public CapacityDataModel()
        {
            this.FrontEndCapacity = 0;
            ComputerItemsCollection = new ObservableCollection<ComputerDetails_Item>();
            ComputerDeduplicationDetailsTable = new DataTable();
            ComputerResourceFailureItemsCollection = new ObservableCollection<ComputerDetails_Item>();
            ComputerResourceFailureDetailsTable = new DataTable();
            ConnectionFailedServerList = new ObservableCollection<string>();
            ComputerCapacityItemsCollection = new ObservableCollection<ComputerDetails_Item>();
            ComputerCapacityDetailsTable = new DataTable();
        }
    }
}
