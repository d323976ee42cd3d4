/*
 * WPF user control code-behind whose constructor only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;


using Resources;


namespace View.Wizard.Controls
{
    public partial class ReportTitleControl : UserControl
    {
        public ReportTitleControl()
        {
            // Builds the XAML-declared child elements; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
