/*
 * Code-behind for a WPF view that only loads its XAML; a class with the same name exists in
 * View.Wizard.Performance, and the namespace keeps the two apart.
 */
namespace View.Wizard.Pages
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
            // Builds the view from its own XAML.
            InitializeComponent();
        }

        #endregion
    }
}
