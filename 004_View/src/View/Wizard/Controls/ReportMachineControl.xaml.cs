namespace View.Wizard.Controls
{
    using System.Windows.Controls;
    using View.Wizard.Performance;
    using View.Structures;
    using Resources;
    /// <summary>
    /// User control for the performance report's data grid based on machines
    /// </summary>
    public partial class ReportMachineControl : UserControl
    {
        #region Constructors
        /// <summary>
        /// constructor for ReportMachineControl
        /// </summary>
        public ReportMachineControl()
        {
            // Loads the XAML: a label row sized to content above machineReportDataGrid, which
            // fills the remaining height.
            InitializeComponent();
        }
        #endregion
        }
}
