/*
 * Code-behind for a WPF user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;
using Visifire.Charts;

namespace View.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for PerformanceReportControl.xaml
    /// </summary>
    public partial class PerformanceReportControl : UserControl
    {
        public PerformanceReportControl()
        {
            InitializeComponent();
        }
    }
}
