/*
 * Abstract base for tree node view models. It keeps selection state with change notification and
 * declares the naming, image, check-state and expansion members that each concrete node must
 * supply. IsSelected raises PropertyChanged only when the value actually changes.
 * ToolTipTextSelect just returns Name, so the tooltip always follows whatever the subclass's Name
 * yields.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;


namespace TreeViewWithCheckBoxes
{
    /// <summary>
    /// Base class for all ViewModel classes displayed by TreeViewItems.  
    /// This acts as an adapter between a raw data object and a TreeViewItem.
    /// </summary>
    public abstract class TreeViewModelBase: INotifyPropertyChanged
    {
        #region Data

        protected bool _isExpanded;
        private bool _isSelected;
        /// <summary>
        /// Nullable, so besides true and false a node's check state can also be null. Nodes start
        /// unchecked.
        /// </summary>
        protected bool? _isChecked = false;
        /// <summary>
        /// Static, so a single dictionary is shared by every node instance.
        /// </summary>
        public static ResourceDictionary imagelist; 
        #endregion // Data


        #region Abstract properties
        public abstract string Name { get; set; }
        public abstract ImageSource ImageSelect { get; } 

        public abstract bool? IsChecked { get; set; }

        public abstract bool IsPartiallySelected
        {
            get;
        }
        /// <summary>
        /// The two flags let an implementation decide whether a check change propagates down to the
        /// children, up to the parent, or both.
        /// </summary>
        protected abstract void SetIsChecked(bool? value, bool updateChildren, bool updateParent);
        protected abstract void VerifyCheckState();
        #endregion // Abstract properties

       #region Presentation Members

        public bool IsInitiallySelected { get; protected set; }
        public abstract bool IsExpanded { get; set; }
        public abstract void Initialize();


        public string ToolTipTextSelect
        { 
            get
            {
                    return Name;
            }
        }


         /// <summary>Gets/sets whether the TreeViewItem 
        /// associated with this object is selected.</summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The guard stops repeated sets of the same value from raising PropertyChanged.
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        #endregion // Presentation Members




        #region INotifyPropertyChanged Members

        protected void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
                
            }
          
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
