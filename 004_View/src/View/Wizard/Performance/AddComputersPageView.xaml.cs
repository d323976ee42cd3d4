/*
 * Code-behind for a WPF view that shares its class name with the one in View.Wizard.Pages, and
 * construction only loads the XAML.
 */
namespace View.Wizard.Performance
{
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows;
    using Microsoft.Win32;

    /// <summary>
    /// Interaction logic for AddComputersPageView.xaml
    /// </summary>
    public partial class AddComputersPageView : UserControl
    {
        #region constructor

        public AddComputersPageView()
        {
            // Loads the XAML paired with this namespace's file, not the Pages one.
            InitializeComponent();
        }
        #endregion constructor
    }
}
