using System.Windows.Controls;

namespace View.Wizard.Capacity
{
    /// <summary>
    /// Interaction logic for CapacityReportView.xaml
    /// </summary>
    public partial class CapacityReportView : UserControl
    {
        /// <summary>
        /// Layout comes from the XAML: report fills remaining height, buttons sit below.
        /// </summary>
        public CapacityReportView()
        {
            // Must run first; named elements like buttonGrid are null until it does.
            this.InitializeComponent();
        }
    }
}
