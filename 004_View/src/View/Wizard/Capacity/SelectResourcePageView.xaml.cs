/*
 * WPF user control whose constructor only builds its visual tree from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Resources;
using TreeViewWithCheckBoxes;

using Microsoft.Win32;

using View.Wizard.Pages;

namespace View.Wizard.Capacity
{
    /// <summary>
    /// Interaction logic for SelectResourcePageView.xaml
    /// </summary>
    public partial class SelectResourcePageView : UserControl
    {
        public SelectResourcePageView()
        {
            // Loads the XAML-defined elements, so named elements are usable only after this call.
            InitializeComponent();
        }
    }
}
