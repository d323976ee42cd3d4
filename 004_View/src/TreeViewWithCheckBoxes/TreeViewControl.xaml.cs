using System.Windows.Controls;

namespace TreeViewWithCheckBoxes
{
    /// <summary>
    /// Interaction logic for TreeViewControl.xaml
    /// </summary>
    public partial class TreeViewControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TreeViewControl()
        {
            // Loads the XAML, which holds only the TreeView named tree.
            InitializeComponent();
        }
    }
}
