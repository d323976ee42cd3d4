using System;
using System.Windows;
using System.Windows.Navigation;
using System.Diagnostics;

namespace View.Wizard.Pages
{
	/// <summary>
	/// Interaction logic for WizardView.xaml
	/// </summary>
	public partial class WizardView
	{
        #region Constructors and Initializers.  

        /// <summary>
        /// Initializes the view.
        /// </summary>
        public WizardView()
        {
            InitializeComponent();
        }
        #endregion

        #region Request Navigate
        /// <summary>
        /// Handles the Request Navigate event for Hyperlink in order to open the requested link in an external browser,
        /// when clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The link opens with the shell's default handler. Marking the event handled stops the
            // hyperlink from also navigating inside the application.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
        #endregion
    }
}
