namespace View.Wizard.Controls
{
    using System.Windows.Controls;
    using View.Wizard.Performance;
    using View.Structures;
    using Resources;
    /// <summary>
    /// User control for the performance report's failure data grid based on machines
    /// </summary>
    public partial class PerformanceReportFailureControl : UserControl
    {
        #region Constructors
        /// <summary>
        /// constructor for PerformanceReportFailureControl
        /// </summary>
        public PerformanceReportFailureControl()
        {
            // Loads the XAML: machineResourceFailureLabel sized to content above
            // machineFailureReportDataGrid, which fills the rest.
            InitializeComponent();
        }
        #endregion
    }
}
