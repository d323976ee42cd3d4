using System.ComponentModel;

namespace View.Wizard.ViewModel
{
    /// <summary>
    /// Every page shares this state so the wizard can read one set of flags for any page. All
    /// notifications go through OnPropertyChanged.
    /// </summary>
    public abstract class WizardPageViewModelBase : INotifyPropertyChanged
    {
        private bool _isCurrentPage;
        private bool _IsNextButtonSpecialName;
        private bool _IsCancelButtonSpecialName;
        private bool _isNavigationDone;

        #region Object model defined per page

        /// <summary>
        /// These flags all start false, so every button and panel is shown unless a page hides it.
        /// </summary>
        private bool _isHideCancelButton;
        private bool _isHideNextButton;
        private bool _isHideBackButton;
        private bool _isHideHomeButton;
        private bool _isHideSettingsButton;
        private bool _isHideLeftPanel;
        private bool _isHidePageNumber;
        private bool _isHideToolPanel;
        private Tool _currentTool;
        private string _contextID;

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Display name of the page
        /// </summary>
        public abstract string DisplayName
        {
            get;
        }

        /// <summary>
        /// Header of the page
        /// </summary>
        public abstract string PageHeader
        {
            get;
        }

        /// <summary>
        /// Each page picks its own successor index, so navigation need not follow page order.
        /// </summary>
        internal abstract int NextPageIndex();

        internal abstract bool IsNextPageValid();
        #endregion

        protected WizardPageViewModelBase()
        {
            _isNavigationDone = false;
            // A placeholder tool means CurrentTool is not null before a page assigns a real one.
            _currentTool = new Tool(Toolkit_Tool.UNKNOWN, "unknown", "unknown");
        }

        /// <summary>
        /// Flag to indicate the current page
        /// </summary>
        public bool IsCurrentPage
        {
            get
            {
                return _isCurrentPage;
            }

            set
            {
                // Only this property skips the event when the value is unchanged. The other
                // setters raise it on every assignment.
                if (value != _isCurrentPage)
                {
                    _isCurrentPage = value;
                    this.OnPropertyChanged("IsCurrentPage");
                }
            }
        }

        /// <summary>
        /// Flag to check if Next button name needs to be changed or not.
        /// </summary>
        public bool IsNextButtonSpecialName
        {
            get
            {
                return _IsNextButtonSpecialName;
            }

            set
            {
                // No change notification is raised here, so a binding sees only the value present
                // when it reads. Set this before the page is shown.
                _IsNextButtonSpecialName = value;
            }
        }

        /// <summary>
        /// Flag to check if Cancel button name needs to be changed or not.
        /// </summary>
        public bool IsCancelButtonSpecialName
        {
            get
            {
                return _IsCancelButtonSpecialName;
            }

            set
            {
                // No notification is raised here either, so the same timing rule as
                // IsNextButtonSpecialName applies.
                _IsCancelButtonSpecialName = value;
            }
        }

        /// <summary>
        /// Flag to track if the page is currently being loaded
        /// </summary>
        public bool IsNavigationDone
        {
            get
            {
                return _isNavigationDone;
            }

            set
            {
                // Raised even when the value is unchanged, so listeners may see repeated events
                // with the same value.
                _isNavigationDone = value;
                this.OnPropertyChanged("IsNavigationDone");
            }
        }

        /// <summary>
        /// Used to show diffrent tool (weblaunch)
        /// </summary>
        public Tool CurrentTool
        {
            get
            {
                return _currentTool;
            }

            set
            {
                _currentTool = value;
                this.OnPropertyChanged("CurrentTool");
            }
        }

        /// <summary>
        /// Object Model defined per page
        /// </summary>
        public bool HideCancelButton
        {
            get
            {
                return _isHideCancelButton;
            }

            set
            {
                _isHideCancelButton = value;
                this.OnPropertyChanged("HideCancelButton");
            }
        }

        public bool HideHomeButton
        {
            get
            {
                return _isHideHomeButton;
            }
            set
            {
                _isHideHomeButton = value;
                this.OnPropertyChanged("HideHomeButton");
            }
        }

        public bool HideSettingsButton
        {
            get
            {
                return _isHideSettingsButton;
            }
            set
            {
                _isHideSettingsButton = value;
                this.OnPropertyChanged("HideSettingsButton");
            }
        }

        public bool HideNextButton
        {
            get
            {
                return _isHideNextButton;
            }

            set
            {
                _isHideNextButton = value;
                this.OnPropertyChanged("HideNextButton");
            }
        }

        public bool HideBackButton
        {
            get
            {
                return _isHideBackButton;
            }

            set
            {
                _isHideBackButton = value;
                this.OnPropertyChanged("HideBackButton");
            }
        }

        public bool HideLeftPanel
        {
            get
            {
                return _isHideLeftPanel;
            }

            set
            {
                _isHideLeftPanel = value;
                this.OnPropertyChanged("HideLeftPanel");
            }
        }

        public bool HidePageNumber
        {
            get
            {
                return _isHidePageNumber;
            }

            set
            {
                _isHidePageNumber = value;
                this.OnPropertyChanged("HidePageNumber");
            }
        }

        public bool HideToolPanel
        {
            get
            {
                return _isHideToolPanel;
            }

            set
            {
                _isHideToolPanel = value;
                this.OnPropertyChanged("HideToolPanel");
            }
        }

        public string ContextID
        {
            get
            {
                return _contextID;
            }

            set
            {
                _contextID = value;
                this.OnPropertyChanged("ContextID");
            }
        }

        /// <summary>
        /// Method used to switch Tool view for weblaunch
        /// </summary>
        internal virtual void ChangeToolView(Tool tool)
        {
        }

        /// <summary>
        /// Checks if the previous page is valid to go to
        /// </summary>
        /// <returns>bool</returns>
        internal virtual bool IsBackButtonEnabled()
        {
            // By default going back is always allowed. Override this to block it.
            return true;
        }

        /// <summary>
        /// Move to the next page from the current page
        /// </summary>
        /// <returns>bool</returns>
        internal virtual bool MoveToNextPage()
        {
            // Returning true lets navigation leave the page. Override this to return false and
            // keep the user here.
            return true;
        }

        /// <summary>
        /// Initialize page is called from wizard navigation if arrive here from back button
        /// </summary>
        internal virtual void InitPage()
        {
        }

        /// <summary>
        /// Cancel and cleanup called when exit button pressed
        /// </summary>
        internal virtual void CancelAndCleanup()
        {
        }

        /// <summary>
        /// INotifyPropertyChanged property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Used to notify the UI when something changes in the properties so that the UI is updated.
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying to a local first means a subscriber detaching between the check and the call
            // cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
