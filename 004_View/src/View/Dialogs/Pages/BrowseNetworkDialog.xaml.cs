/*
 * A dialog that lists network domains and their servers in a checkbox tree and returns the checked
 * servers as one string. The constructor loads the tree from a NetworkTreeViewModel and binds it
 * to browseTree, showing a wait cursor while it loads. If loading throws, the error is logged and
 * the tree stays empty. The OK handler reads the check states, builds MachineName and closes the
 * dialog with a true result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using WrapLogger;

namespace View.Dialogs.Pages
{
    public partial class BrowseNetworkDialog : Window
    {
        /// <summary>
        /// Set to empty only after the tree loads. The OK handler appends each checked server name
        /// followed by "; ", giving for example "SRV1; SRV2; ".
        /// </summary>
        private string _machineName;
        public string MachineName
        {
            get { return _machineName; }
        }
        /// <summary>
        /// The tree's root nodes. This stays null if LoadChildren threw, so the OK loop guards
        /// against null.
        /// </summary>
        List<TreeViewWithCheckBoxes.NetworkTreeViewModel> NetworkTreeViewList;
        TreeViewWithCheckBoxes.NetworkTreeViewModel _NetworkTreeViewModel = new TreeViewWithCheckBoxes.NetworkTreeViewModel();        

        public BrowseNetworkDialog()
        {
            string FUNCTION_NAME = this.ToString() + "::BrowseNetworkDialog";
            try
            {
                InitializeComponent();
                // The finally block resets the cursor to null, so a failed load does not leave the
                // wait cursor in place.
                Mouse.OverrideCursor = Cursors.Wait;
                Log.LogMessage(LogLevel.DEBUG, "{0} - Starting to Load Server List ", FUNCTION_NAME);
                NetworkTreeViewList = _NetworkTreeViewModel.LoadChildren();
                Log.LogMessage(LogLevel.DEBUG, "{0} - Loaded Server List successfully", FUNCTION_NAME);
                this.browseTree.DataContext = NetworkTreeViewList;
                this.browseTree.UpdateLayout();
                _machineName = string.Empty;
            }
            catch (Exception ex)
            { 
                Log.LogMessage(LogLevel.ERROR, "{0} - Exception occured : {1}", FUNCTION_NAME, ex.Message);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void okbutton_Click(object sender, RoutedEventArgs e)
        {
            // Only the first root node's children are walked; servers are read only beneath
            // checked or partly checked domain nodes. A tree that failed to load picks none.
            for (int i = 0; NetworkTreeViewList != null && NetworkTreeViewList.Count > 0 && i < NetworkTreeViewList[0].Children.Count; i++)
            {
                TreeViewWithCheckBoxes.NetworkTreeViewModel domainViewModel = NetworkTreeViewList[0].Children[i];
                // This is an exact type match, so nodes of a type derived from NetworkDomain are
                // skipped.
                if (domainViewModel.Node.GetType() == typeof(View.NetworkDomain))
                {
                    // && binds tighter than ||, so this reads as (fully checked) or (partly
                    // selected).
                    if (domainViewModel.IsChecked.HasValue && domainViewModel.IsChecked.Value == true || domainViewModel.IsPartiallySelected)
                    {
                        for (int j = 0; j < domainViewModel.Children.Count; j++)
                        {
                            TreeViewWithCheckBoxes.NetworkTreeViewModel serverViewModel = domainViewModel.Children[j];
                            if (serverViewModel.IsChecked.Value == true)
                            {
                                _machineName = _machineName + serverViewModel.Name + "; ";
                            }
                        }
                    }
                }
            }

            // Setting DialogResult to true makes ShowDialog return true, which tells the caller
            // MachineName is ready.
            base.DialogResult = true;
            base.Close();
        }
    }
}
