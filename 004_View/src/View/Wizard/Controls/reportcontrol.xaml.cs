namespace View.Wizard.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Bedat Report control
    /// </summary>
    public partial class ReportControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportControl()
        {
            // Loads the XAML, which holds only the bedatReportViewer scroll viewer.
            InitializeComponent();
        }
    }
}
