/*
 * Minimal code-behind for a WPF user control, where construction just loads the paired XAML.
 */
namespace View.Wizard.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ReportPartnerSectionControl.xaml
    /// </summary>
    public partial class ReportPartnerSectionControl : UserControl
    {
        #region constructor

        public ReportPartnerSectionControl()
        {
            // Without this call the control would render empty.
            InitializeComponent();
        }
        #endregion
    }
}
