namespace View.Wizard.Controls
{
    #region usings
    using System.Diagnostics.Eventing.Reader;
    using System.Windows;
    using System.Windows.Controls;

    using Model.BackupSizeEstimation;
    using Model.CapacityAdvisor;
    using Model.CloudTargetManagement;
    using Model.CpasBackup;
    using Model.HclCompatibilityCheck;
    using Model.LogManagement;
    using Model.OperationalMode;
    using Model.Password;
    using Model.Wmi;
    using Wrapper.Common;
    using Model.Miscellaneous;
    using Model.AntiVirusExclusion;
    using View.Utility;
    using Telemetry;
    using View.Properties;
    using View.Utility.Settings;

    #endregion usings
    /// <summary>
    /// Interaction logic for CapacityReportMachineControl.xaml
    /// </summary>
    public partial class CapacityReportMachineControl : UserControl
    {
        #region constructor

        /// <summary>
        /// Creates machineDetailLabel and machineReportDataGrid from the markup. Setting the grid's
        /// ItemsSource or the label content before this call would hit null fields.
        /// </summary>
        public CapacityReportMachineControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
