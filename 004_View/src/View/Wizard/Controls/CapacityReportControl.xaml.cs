namespace View.Wizard.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Visifire.Charts;
    using View.Utility;
    using Model.OperationalMode;
    using Wrapper.CapacityAdvisor;
    using Model.CpasBackup;
    using View.Properties;
    using Microsoft.Win32;
    using Model.CloudTargetManagement;
    using Model.Miscellaneous;
    using View.Telemetry;
    using View.Utility.Settings;
    using Model.CapacityAdvisor;
    using Model.BackupSizeEstimation;
    using Model.HclCompatibilityCheck;
    using Model.Password;
    using Model.AntiVirusExclusion;
    using Model.LogManagement;

    /// <summary>
    /// Interaction logic for CapacityReportControl.xaml
    /// </summary>
    public partial class CapacityReportControl : UserControl
    {
        #region constructor

        /// <summary>
        /// Builds the visual tree from the markup, so capacityReportViewer stays null until this
        /// call returns. Any setup that touches the viewer must come after it.
        /// </summary>
        public CapacityReportControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
