/*
 * WPF user control whose constructor only builds its content from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace View.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for ReportFailureControl.xaml
    /// </summary>
    public partial class ReportFailureControl : UserControl
    {
        public ReportFailureControl()
        {
            // Creates and connects the XAML-declared elements.
            InitializeComponent();
        }        
    }
}
