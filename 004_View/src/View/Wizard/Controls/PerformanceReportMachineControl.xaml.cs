using System.Windows.Controls;

namespace View.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for PerformanceReportMachineControl.xaml
    /// </summary>
    public partial class PerformanceReportMachineControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PerformanceReportMachineControl()
        {
            // This loads the XAML and creates machineDetailLabel; the control has no other setup.
            InitializeComponent();
        }
    }
}
