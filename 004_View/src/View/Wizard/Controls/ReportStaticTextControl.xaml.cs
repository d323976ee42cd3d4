/*
 * Code-behind for a wizard user control whose only logic is building its XAML-declared layout when
 * constructed.
 */
using System.Windows.Controls;

namespace View.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for ReportStaticTextControl.xaml
    /// </summary>
    public partial class ReportStaticTextControl : UserControl
    {
        public ReportStaticTextControl()
        {
            // Loads the matching XAML; named child elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
