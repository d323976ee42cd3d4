using System.Windows.Controls;

namespace View.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for ReportResourceContol.xaml
    /// </summary>
    public partial class ReportResourceContol : UserControl
    {
        public ReportResourceContol()
        {
            // InitializeComponent loads the markup and creates the named label and grid before
            // use.
            InitializeComponent();
        }
    }
}
