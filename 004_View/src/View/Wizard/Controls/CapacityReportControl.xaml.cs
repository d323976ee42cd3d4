/*
 * Code-behind for a WPF user control that adds no logic beyond loading the content declared in its
 * paired XAML.
 */
namespace View.Wizard.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Visifire.Charts;
    using Microsoft.Win32;

    /// <summary>
    /// Interaction logic for CapacityReportControl.xaml
    /// </summary>
    public partial class CapacityReportControl : UserControl
    {
        #region constructor

        public CapacityReportControl()
        {
            // Builds the element tree from the XAML, and named elements stay null until this runs.
            InitializeComponent();
        }

        #endregion
    }
}
