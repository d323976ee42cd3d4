/*
 * WPF user control whose constructor only loads the layout declared in the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using View.Wizard.Controls;
using Microsoft.Win32;
using WrapLogger;

namespace View.Wizard.Performance
{
    /// <summary>
    /// Interaction logic for ReportPageView.xaml
    /// </summary>
    public partial class ReportPageView : UserControl
    {
        public ReportPageView()
        {
            // Must run before anything touches the control's named elements.
            InitializeComponent();
            
        }
    }

}
