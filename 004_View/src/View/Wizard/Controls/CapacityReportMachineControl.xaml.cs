/*
 * Code-behind for a WPF user control with no logic of its own, so everything it shows is declared
 * in the paired XAML markup.
 */
namespace View.Wizard.Controls
{
    #region usings
    using System.Diagnostics.Eventing.Reader;
    using System.Windows;
    using System.Windows.Controls;

    using Telemetry;

    #endregion usings
    /// <summary>
    /// Interaction logic for CapacityReportMachineControl.xaml
    /// </summary>
    public partial class CapacityReportMachineControl : UserControl
    {
        #region constructor

        public CapacityReportMachineControl()
        {
            // This must stay first in the constructor so the XAML content exists before any code
            // touches it.
            InitializeComponent();
        }
        #endregion
    }
}
