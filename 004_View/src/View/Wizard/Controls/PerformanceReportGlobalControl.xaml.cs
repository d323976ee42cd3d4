using System.Windows;
using System.Windows.Controls;
using View.Structures;
using Resources;
namespace View.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for PerformanceReportGlobalControl.xaml
    /// </summary>
    public partial class PerformanceReportGlobalControl : UserControl
    {
        /// <summary>
        /// Constructor for Global report control
        /// </summary>
        public PerformanceReportGlobalControl()
        {
            // Loads the XAML layout only: a summary label above a metrics grid, neither filled
            // here.
            InitializeComponent();
        }
    }
}
