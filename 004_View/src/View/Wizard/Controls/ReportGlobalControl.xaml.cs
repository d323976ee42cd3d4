/*
 * Code-behind for a WPF user control whose only job is to load its XAML-declared content.
 */
namespace View.Wizard.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Visifire.Charts;

    /// <summary>
    /// Interaction logic for ReportGlobalControl.xaml
    /// </summary>
    public partial class ReportGlobalControl : UserControl
    {
        #region constructor

        public ReportGlobalControl()
        {
            // Loads and connects the compiled XAML markup.
            InitializeComponent();
        }

        #endregion constructor
     }
}
