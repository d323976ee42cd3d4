using System.Windows;
using System.Windows.Controls;
using View.Structures;
using Resources;
namespace View.Wizard.Controls
{
    /// <summary>
    /// Interaction logic for CapacityReportStaticTextControl.xaml
    /// </summary>
    public partial class CapacityReportStaticTextControl : UserControl
    {
        /// <summary>
        /// Constructor for CapacityReportStaticTextControl 
        /// </summary>
        public CapacityReportStaticTextControl()
        {
            // Loads the XAML layout, a single capacity label; no content is set in this
            // constructor.
            InitializeComponent();
        }

       
    }
}
