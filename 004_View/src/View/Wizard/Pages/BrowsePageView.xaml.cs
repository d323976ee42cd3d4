using System;
using WrapLogger;
using View.Structures;

namespace View.Wizard.Pages
{
    using System.Windows;
    using System.Windows.Controls;
    using System.IO;

    /// <summary>
    /// Interaction logic for BrowsePageView.xaml
    /// </summary>
    public partial class BrowsePageView
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePageView"/> class.
        /// </summary>
        public BrowsePageView()
        {
            InitializeComponent();
            fingerPrintLocation.Text = Constants.PDMERGE_DIR_PATH;
        }

        /// <summary>
        /// Handles the Click event of the btnBrowse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            string strLogKeyword = "BrowsePageView::btnBrowse_Click";
            try
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                // With no new-folder button, the user can pick only a folder that already exists,
                // which matches the Directory.Exists check later.
                dialog.ShowNewFolderButton = false;
                dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                dialog.Description = "Select the location where you want to save fingerprints:";
                System.IO.DirectoryInfo info = new DirectoryInfo(Constants.PDMERGE_DIR_PATH);
                // The dialog opens on the default fingerprint folder, whatever the text box holds
                // now.
                dialog.SelectedPath = info.FullName; 
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    fingerPrintLocation.Text = dialog.SelectedPath;
                    SetPDMergeDirectory(fingerPrintLocation.Text);
                }
            }
            catch (Exception ex)
            {

                Log.LogMessage(LogLevel.ERROR, "{0} : exception -{1}", strLogKeyword, ex.Message);
            }
        }

        /// <summary>
        /// Sets the PD merge directory.
        /// </summary>
        /// <param name="mergeDirectory">The merge directory.</param>
        private void SetPDMergeDirectory(string mergeDirectory)
        {
            string strLogKeyword = "BrowsePageView::SetPDMergeDirectory";
            try
            {
                string tempMergeDirectory = mergeDirectory.Trim();

                // Appends a trailing backslash unless the path already ends in one, so "C:\Prints"
                // becomes "C:\Prints\" and the "ST_" folder name joins on directly. An empty
                // string gets no backslash, since -1 is not less than -1.
                if (tempMergeDirectory.LastIndexOf("\\") < (tempMergeDirectory.Length - 1))
                {

                    tempMergeDirectory +="\\";
                }


                // PDMERGE_DIR changes whenever the folder exists, so choosing the default again
                // also moves it back under the default path.
                if (Directory.Exists(tempMergeDirectory))
                {
                    // Appends DateTime.Now.Ticks so that each pick gives a new subfolder name, for
                    // example "C:\Prints\ST_634512345678901234".
                    Constants.PDMERGE_DIR = tempMergeDirectory + "ST_" + DateTime.Now.Ticks;
                }

                // Logs PDMERGE_DIR even when the step above left it unchanged, so this line shows
                // the directory that is actually in effect.
                Log.LogMessage(LogLevel.INFO, "{0} : PD Merge directory = {1}", strLogKeyword, Constants.PDMERGE_DIR);
                
            }
            catch (Exception ex)
            {

                Log.LogMessage(LogLevel.ERROR, "{0} : exception -{1}", strLogKeyword, ex.Message);
            }
        }

        /// <summary>
        /// Handles the LostFocus event of the fingerPrintLocation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void fingerPrintLocation_LostFocus(object sender, RoutedEventArgs e)
        {
            string strLogKeyword = "BrowsePageView::fingerPrintLocation_LostFocus";
            try
            {

                // This handler runs on PreviewLostKeyboardFocus, which fires before focus leaves
                // the text box. That lets the check below keep focus here when the path is bad.
                if (sender != null)
                {
                    if (!Directory.Exists(fingerPrintLocation.Text))
                    {
                        string defaultText = Constants.PDMERGE_DIR_PATH;
                        string msg = string.Format("The specifed location - {0} is invalid. Please specify valid location to save fingerprint or by default the fingerprints shall be saved at {1}",
                                                                    fingerPrintLocation.Text,
                                                                    defaultText);
                        // Setting Handled cancels the focus change, so the user stays in the box,
                        // which now holds the default path.
                        e.Handled = true;
                        fingerPrintLocation.Text = defaultText;
                        // The message is built before Text is reset, so it still names the path
                        // the user typed.
                        MessageBox.Show(msg, global::Resources.Strings.WizardBEPTDialog_Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        // A path that exists goes through the same normalisation as a path picked
                        // in the dialog.
                        SetPDMergeDirectory(fingerPrintLocation.Text);
                    }
                }
            }
            catch (Exception ex)
            {

                Log.LogMessage(LogLevel.ERROR, "{0} : exception -{1}", strLogKeyword, ex.Message);
            }

        }
    }
}
