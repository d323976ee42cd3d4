using System.Windows;
using System.Windows.Controls;


namespace View.Wizard.Pages
{
    /// <summary>
    /// Interaction logic for AnalyzerPageView.xaml
    /// </summary>
    public partial class AnalyzerPageView : UserControl
    {
        public AnalyzerPageView()
        {
            // Assigns progressBar1 and ProgressLabel; a progress update that runs before this call
            // would find both null.
            InitializeComponent();
        }
    }
}
