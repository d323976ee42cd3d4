namespace View.Wizard.Capacity
{
    using System.Windows;
    using System.Windows.Controls;
    using View.Wizard.Capacity;

    /// <summary>
    /// Interaction logic for AddComputersPageView.xaml
    /// </summary>
    public partial class AddComputersPageView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public AddComputersPageView()
        {
            // Loads the XAML: checkbox, machine list, then a row of add, modify and remove
            // buttons.
            InitializeComponent();
        }
    }
}
