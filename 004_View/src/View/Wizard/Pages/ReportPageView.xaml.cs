using System.Windows.Controls;

namespace View.Wizard.Pages
{
    /// <summary>
    /// Interaction logic for ReportPageView.xaml
    /// </summary>
    public partial class ReportPageView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportPageView()
        {
            // Loads the XAML: the report fills the page, with buttonGrid below it.
            InitializeComponent();
        }
    }
}
