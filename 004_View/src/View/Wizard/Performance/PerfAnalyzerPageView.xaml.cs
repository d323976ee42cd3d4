/*
 * Code-behind for a WPF user control in View.Wizard.Performance that holds no logic, so its
 * content is defined entirely by the paired XAML.
 */
namespace View.Wizard.Performance
{
    #region usings
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Microsoft.Win32;
    using Telemetry;
    #endregion usings

    /// <summary>
    /// Interaction logic for PerfAnalyzerPageView.xaml
    /// </summary>
    public partial class PerfAnalyzerPageView : UserControl
    {
        #region constructors

        public PerfAnalyzerPageView()
        {
            // Parses the XAML and wires up named elements, so call it before using any of them.
            InitializeComponent();
        }

        #endregion constructors
    }
}
