/*
 * WPF user control whose layout is defined entirely in its XAML.
 */
namespace View.Wizard.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CapacityReportGlobalControl.xaml
    /// </summary>
    public partial class CapacityReportGlobalControl : UserControl
    {
        public CapacityReportGlobalControl()
        {
            // Loads the XAML-declared content; omitting it leaves the control empty.
            InitializeComponent();
        }
    }
}
