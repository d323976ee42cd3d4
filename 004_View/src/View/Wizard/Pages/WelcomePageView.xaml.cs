using System.Windows;
using System.Windows.Controls;
namespace View.Wizard.Pages
{
    /// <summary>
    /// Interaction logic for WelcomePageView.xaml
    /// </summary>
    public partial class WelcomePageView : UserControl
    {
        public WelcomePageView()
        {
            // Builds the text panels and name boxes; tbPartnerName and tbCompanyName are null
            // before this call.
            InitializeComponent();
        }

    }
}
