/*
 * View model for the welcome page. It exposes partner and company names for editing, three
 * tool-specific text panels whose visibility follows the chosen tool, and fixed labels for the
 * Exit and Launch buttons. The constructor shows the general panel and hides the tool panels, and
 * ChangeToolView then shows the panel for the chosen tool. IsNextPageValid lets the wizard move on
 * once the current tool is anything other than UNKNOWN. Every setter raises a property change so
 * bound controls refresh.
 */
using System.ComponentModel;
using System.Windows.Controls;

using View.Structures;
using System.Windows;
using Telemetry;

namespace View.Wizard.ViewModel
{
    public class WelcomePageViewModel : WizardPageViewModelBase
    {
        /// <summary>
        /// The two name properties read and write through this field.
        /// </summary>
        private PartnerInfo _partnerInfo;
        private Visibility _generalTextPanelVisible;
        private Visibility _paTextPanelVisible;
        private Visibility _daTextPanelVisible;
        private Visibility _crTextPanelVisible;

        /// <summary>
        /// Returns the next page index. If there is no valid page returns -1.
        /// </summary>
        /// <returns>Next page index</returns>
        internal override int NextPageIndex()
        {
            return 1;
        }


        public string CancelButtonName
        {
            get
            {
                // Fixed text, not taken from the string resources like the other labels.
                return "Exit";
            }
        }

        public string PartnerName
        {
            get { return _partnerInfo.PartnerName; }
            set
            {
                _partnerInfo.PartnerName = value;
                this.OnPropertyChanged("PartnerName");
            }
        }

        public string CompanyName
        {
            get { return _partnerInfo.CompanyName; }
            set
            {
                _partnerInfo.CompanyName = value;
                this.OnPropertyChanged("CompanyName");
            }
        }


        public Visibility GeneralTextPanelVisible
        {
            get { return _generalTextPanelVisible; }
            set
            {
                _generalTextPanelVisible = value;
                this.OnPropertyChanged("GeneralTextPanelVisible");
            }
        }

        public Visibility PATextPanelVisible
        {
            get { return _paTextPanelVisible; }
            set
            {
                _paTextPanelVisible = value;
                this.OnPropertyChanged("PATextPanelVisible");
            }
        }
        public Visibility DATextPanelVisible
        {
            get { return _daTextPanelVisible; }
            set
            {
                _daTextPanelVisible = value;
                this.OnPropertyChanged("DATextPanelVisible");
            }
        }
        public Visibility CRTextPanelVisible
        {
            get { return _crTextPanelVisible; }
            set
            {
                _crTextPanelVisible = value;
                this.OnPropertyChanged("CRTextPanelVisible");
            }
        }

        public string NextButtonName
        {
            get
            {
                return Resources.Strings.ButtonDisplayName_Launch;
            }
        }

        public WelcomePageViewModel(PartnerInfo partnerInfo)
        {
            // The value returned here isn't kept.
            Constants.GetAppVersion();

            _partnerInfo = partnerInfo;
            HideBackButton = false;
            IsCancelButtonSpecialName = true;
            IsNextButtonSpecialName = true;
            HideHomeButton = true;
            HideSettingsButton = false;
            HidePageNumber = true;
            HideToolPanel = false;
            HideLeftPanel = true;

            // Hidden, unlike Collapsed, keeps each panel's layout space, so switching tools
            // doesn't shift the page.
            GeneralTextPanelVisible = System.Windows.Visibility.Visible;
            CRTextPanelVisible = System.Windows.Visibility.Hidden;
            DATextPanelVisible = System.Windows.Visibility.Hidden;
            PATextPanelVisible = System.Windows.Visibility.Hidden;
            ContextID = Constants.ContextIDs.BEPT_WelcomePage;
        }

        public override string DisplayName
        {
            get { return Resources.Strings.PageDisplayName_Welcome; }
        }

        public override string PageHeader
        {
            get { return Resources.Strings.PageHeader_Welcome; }
        }

        /// <summary>
        /// Validates the page content and returns TRUE when the content is validated successfully.
        /// </summary>
        /// <returns></returns>
        internal override bool IsNextPageValid()
        {
            // CurrentTool comes from the base class; while it is UNKNOWN, the page doesn't
            // validate.
            if (CurrentTool.ToolType == Toolkit_Tool.UNKNOWN)
            {
                return false;
            }

            return true;
        }

        internal override void ChangeToolView(Tool tool)
        {
            // Each known tool shows exactly one of the three tool panels and hides the other two.
            // Any other type leaves the panels as they were, and the general panel is never
            // changed here.
            switch (tool.ToolType)
            {
                case Toolkit_Tool.CR:
                    CRTextPanelVisible = Visibility.Visible;
                    DATextPanelVisible = Visibility.Hidden;
                    PATextPanelVisible = Visibility.Hidden;
                    break;
                case Toolkit_Tool.DA:
                    CRTextPanelVisible = Visibility.Hidden;
                    DATextPanelVisible = Visibility.Visible;
                    PATextPanelVisible = Visibility.Hidden;
                    break;
                case Toolkit_Tool.PA:
                    CRTextPanelVisible = Visibility.Hidden;
                    DATextPanelVisible = Visibility.Hidden;
                    PATextPanelVisible = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }
    }
}
