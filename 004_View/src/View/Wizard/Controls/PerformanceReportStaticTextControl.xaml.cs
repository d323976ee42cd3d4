/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML-defined content in the
 * constructor.
 */
using System.Windows.Controls;

namespace View.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for PerformanceReportStaticTextControl.xaml
    /// </summary>
    public partial class PerformanceReportStaticTextControl : UserControl
    {
        public PerformanceReportStaticTextControl()
        {
            InitializeComponent();
        }
    }
}
