/*
 * Code-behind for a window that creates its own view model, binds to it, and closes when that view
 * model raises RequestClose.
 */
using System.Windows;
using System.Windows.Controls;
using View.Dialogs.ViewModel;

using View.Wizard.ViewModel;
using View.Dialogs.Pages;

namespace View.Dialogs.Pages
{
    /// <summary>
    /// Interaction logic for EnableLoggingDialog.xaml
    /// </summary>
    public partial class EnableLoggingDialog : Window
    {
        public EnableLoggingDialog()
        {
            InitializeComponent();

            var viewModel = new EnableLoggingDialogViewModel();
            // Without this handler, the view model's close request would leave the window open.
            viewModel.RequestClose += (s, e) => this.Close();
            this.DataContext = viewModel;
        }
    }
}
