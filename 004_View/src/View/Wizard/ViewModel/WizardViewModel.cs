/*
 * Drives the application's step-by-step wizard: it holds the page view model now on screen, lets
 * the user pick one of three assessment tools, builds that tool's sequence of step pages, and
 * moves forward, back, home or out of the application in response to bound commands. Navigation
 * uses two lists. Pages holds the license and welcome pages, reached by fixed index. StepPages
 * holds the selected tool's pages and is rebuilt from SelectedTool when the welcome page's Next
 * succeeds or when the list is read while empty. The analyzer, the capacity and performance data
 * models and the partner info are created once in the constructor and passed to every step page
 * built later, so their contents outlive a return home. Each change of CurrentPage raises
 * notifications for the label, button-visibility and tool properties derived from it, and going
 * home or closing calls the current page's CancelAndCleanup first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using View.Wizard.Command;
using View.Wizard.Capacity;
using System.IO;
using System;
using View.Structures;
using Microsoft.Win32;
using View.Wizard.Performance;
using View.Dialogs.Pages;
using System.Diagnostics;
using View.Dialogs;
using WrapLogger;

namespace View.Wizard.ViewModel
{
    /// <summary>
    /// This class contains the application-specific properties like Main Application Logo,
    /// Help and Back buttons, List of Wizard Pages used in the current lifetime of the application.
    /// </summary>
    public class WizardViewModel : INotifyPropertyChanged
    {
        #region Data Members

        private ImageSource _toolkitHeaderImage;
        private RelayCommand _cancelCommand;
        private WizardPageViewModelBase _currentPage;
        private RelayCommand _moveNextCommand;
        private RelayCommand _movePreviousCommand;
        private RelayCommand _helpCommand;
        /// <summary>
        /// Holds the license and welcome pages in that order, so the BEPT_PAGE values DISPLAY_EULA
        /// (0) and WELCOME (1) index it directly.
        /// </summary>
        private ReadOnlyCollection<WizardPageViewModelBase> _pages;
        private ReadOnlyCollection<Tool> _tools;
        private Tool _selectedTool;
        private RelayCommand<Tool> _changeViewCommand;
        private RelayCommand _homeCommand;
        private RelayCommand _settingCommand;
        /// <summary>
        /// Holds the selected tool's pages; an empty list counts as not built, and the StepPages
        /// getter rebuilds it on the next read.
        /// </summary>
        private ObservableCollection<WizardPageViewModelBase> _stepPages; 
        /// <summary>
        /// One analyzer instance shared by every deduplication step page, by the home and close
        /// paths and by telemetry; it is created in the constructor.
        /// </summary>
        private AnalyzerAlgorithm dedupcollector;
        /// <summary>
        /// Created once and given to each capacity step page on every rebuild, so data entered
        /// earlier survives a return to the welcome page.
        /// </summary>
        private CapacityDataModel _capacityData;
        private PartnerInfo _partnerInfo;
        /// <summary>
        /// Created once and given to each performance step page on every rebuild, and passed to
        /// telemetry for that tool.
        /// </summary>
        private PerformanceDataModel _performanceData;

        #endregion

        #region Change Tool, navigation buttons Members
        /// <summary>
        /// Bound to the tool choice; CanExecute is false for a null tool, so DisplayWelcome always
        /// receives a tool.
        /// </summary>
        public ICommand ChangeViewCommand
        {
            get
            {
                if(_changeViewCommand == null)
                    _changeViewCommand = new RelayCommand<Tool>(p => DisplayWelcome(p), p => p != null);

                return _changeViewCommand;
            }
        }

        /// <summary>
        /// Records the chosen tool and lets the current page switch its view. SelectedTool must be
        /// set here before Next is pressed on the welcome page, because CreateStepPages reads it to
        /// decide which pages to build.
        /// </summary>
        private void DisplayWelcome(Tool tool)
        {
            //This step is necessary to handle the Exit scenario without a Tool Selection
            SelectedTool = tool;

            CurrentPage.CurrentTool = tool;
            CurrentPage.ChangeToolView(tool);

        }

        /// <summary>
        /// Built lazily on first read and then reused; the collection is read-only, so callers
        /// cannot add or remove tools.
        /// </summary>
        public ReadOnlyCollection<Tool> Tools
        {
            get
            {
                if(_tools == null)
                    CreateTools();

                return _tools;
            }
        }

        /// <summary>
        /// Creates the three selectable tools in display order: capacity, performance and
        /// deduplication. The Toolkit_Tool value of each later selects the step pages and the
        /// telemetry path.
        /// </summary>
        private void CreateTools()
        {
            List<Tool> myTools = new List<Tool>();
            myTools.Add(new Tool(Toolkit_Tool.CR, "Front-End Capacity", "Measure the amount of front-end terabytes of data \n to be protected in the customer’s environment."));
            myTools.Add(new Tool(Toolkit_Tool.PA, "Performance Assessment", "Ensure that the hardware and software infrastructure is sufficient \n for optimal performance of Backup Exec."));
            myTools.Add(new Tool(Toolkit_Tool.DA, "Deduplication Assessment", "Estimate the deduplication storage savings that customers can \n experience using Backup Exec’s deduplication technology."));
            _tools = new ReadOnlyCollection<Tool>(myTools);
        }

        #endregion

        /// <summary>
        /// Replacing the analyzer here affects pages built afterwards and the home, close and
        /// telemetry paths, but not step pages already holding the previous instance.
        /// </summary>
        public AnalyzerAlgorithm Analyzer
        {
            get
            {
                return dedupcollector;
            }
            set
            {
                dedupcollector = value;
            }
        }

        //Contructor for this ViewModel class
        public WizardViewModel()
        {
            // Loads the shared resource dictionary through a pack URI only to pull out the header
            // image; a missing key makes the as-cast yield null rather than throw.
            ResourceDictionary resourceDict = new ResourceDictionary();
            resourceDict.Source = new System.Uri("pack://application:,,,/Resources;component/WizardResourceDictionary.xaml");
            ToolkitHeaderImage =  resourceDict["BEPT"] as ImageSource;
            // Starts with the UNKNOWN tool so SelectedTool is never null before the user chooses;
            // reading StepPages at this point would build the single UNKNOWN page.
            SelectedTool = new Tool(Toolkit_Tool.UNKNOWN, "unknown", "unknown");
            dedupcollector = new AnalyzerAlgorithm();
            _capacityData = new CapacityDataModel();
            _performanceData = new PerformanceDataModel();
            // Must be created before Pages is first read on the next line, because CreatePages
            // passes _partnerInfo to the welcome page.
            _partnerInfo = new PartnerInfo("PartnerY", "CustomerX");

            // Reading Pages builds both fixed pages; the wizard opens on the license page at index
            // 0.
            CurrentPage = this.Pages[(int)BEPT_PAGE.DISPLAY_EULA];

        }

        #region Help Command

        /// <summary>
        /// Resolved once from the application's base directory, so the help file is expected beside
        /// the executable.
        /// </summary>
        private static string HELP_FILE_PATH = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "help.html");

        public ICommand HelpCommand
        {
            get
            {
                if (_helpCommand == null)
                    _helpCommand = new RelayCommand(() => DisplayHelp());

                return _helpCommand;
            }
        }

        /// <summary>
        /// Passes the help file path to Process.Start; any failure, such as a missing file or no
        /// registered handler, is only logged as a warning and the user sees nothing.
        /// </summary>
        private void DisplayHelp()
        {
            string methodName = ToString() + "::DisplayHelp";
            System.Environment.GetCommandLineArgs();
            try
            {
                System.Environment.GetCommandLineArgs();
                System.Diagnostics.Process.Start(HELP_FILE_PATH);
                
            }
            catch (Exception)
            {
                Log.LogMessage(LogLevel.WARNING, "{0} - Exception has occured while trying to launch the DefaultBrowser", methodName);
            }
        }

        /// <summary>
        /// Reads the default value of the HTTP shell open command in the classes root, lowercases
        /// it and strips quotes. When the text does not end in exe, it is cut just after the last
        /// .exe to drop the arguments. For example, "c:\x\browser.exe" -- "%1" becomes
        /// c:\x\browser.exe. It returns an empty string when the key is absent or reading fails.
        /// </summary>
        private string GetSystemDefaultBrowser()
        {
            string methodName = ToString() + "::GetSystemDefaultBrowser";
            string strDefaultBrowserPath = string.Empty; 
            RegistryKey registryKey = null;  
            try
            {
                 //Read default browser path from the registry. 
                 registryKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
                 if (registryKey != null)
                 {
                    strDefaultBrowserPath = registryKey.GetValue(null).ToString().ToLower().Replace("\"", "");
                    if (!strDefaultBrowserPath.EndsWith("exe"))
                        strDefaultBrowserPath = strDefaultBrowserPath.Substring(0, strDefaultBrowserPath.LastIndexOf(".exe") + 4); 
                 }
                 else
                 {
                     Log.LogMessage(LogLevel.WARNING, "{0} - Failed to open the Registry key ", methodName);                    
                 }
            }
            catch (Exception)
            {
                Log.LogMessage(LogLevel.WARNING, "{0} - Exception has occured while getting SystemDefaultBrowser", methodName);
            }
            finally
            {
                // Closes the key on every path, including after an exception.
                if (registryKey != null)
                    registryKey.Close();
            }

            return strDefaultBrowserPath;
        }
        #endregion

        #region Cancel Command
        /// <summary>
        /// Command for the closing the ApplicationWindow instance
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // Created once on first read, so every binding shares the same command instance.
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(() => CancelOrder());

                return _cancelCommand;
            }
        }

        /// <summary>
        /// This procedure handles the click command for the Cancel hyperlink button, this calls the OnRequestClose to close the ApplicationWindow.
        /// </summary>
        private void CancelOrder()
        {
            // On the license or welcome page, Cancel asks whether to exit and closes the
            // application on Yes. On any step page it goes through DisplayHome instead, which asks
            // its own question and returns to the welcome page rather than closing.
            string methodName = ToString() + "::CancelOrder";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", methodName);
            
            //Ask for confirmation when cancelling the ApplicationWindow in Welcome Page
            if (CurrentPage is WelcomePageViewModel || CurrentPage is DisplayEulaViewModel)
            {
                DialogResult confirmResult = System.Windows.Forms.MessageBox.Show(Resources.Strings.Text_ToolkitExitMsg1, Resources.Strings.WizardBEPTDialog_Title, MessageBoxButtons.YesNo);
                //Yes to confirm the cancel
                if (confirmResult == System.Windows.Forms.DialogResult.Yes)
                {
                    Log.LogMessage(LogLevel.DEBUG, "{0} - calling OnRequestClose : ", methodName); 
                    OnRequestClose();
                }
            }// Ask for confirmation when cancelling the ApplicationWindow in all other Wizard Pages except Welcome or Eula page
            else
                DisplayHome();
            
            Log.LogMessage(LogLevel.DEBUG, "{0} - End : ", methodName); 

        }
        #endregion

        #region Back/Previous Command
        /// <summary>
        /// Command for navigating to Previous Step with in the wizard 
        /// </summary>
        public ICommand MovePreviousCommand
        {
            get
            {
                // Enabled at all times because CanMoveToPreviousPage is constant true; the page
                // checks happen in MoveToPreviousPage.
                if (_movePreviousCommand == null)
                    _movePreviousCommand = new RelayCommand(() => MoveToPreviousPage(), () => CanMoveToPreviousPage);

                return _movePreviousCommand;
            }
        }
        /// <summary>
        /// To handle set proper state of the Back Button before navigating to the Previous Step
        /// </summary>
       private bool CanMoveToPreviousPage
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This procedure moves the CurrentPage to be the value of the PreviousPage property of the CurrentStep. 
        /// </summary>
        private void MoveToPreviousPage()
        {
            // From the welcome page this goes to the license page (index 1 minus 1). From step
            // page n it goes to step page n-1. On the first step page (index 0) neither branch
            // applies, so the page stays and only its IsNavigationDone flag is cleared.
            if(CanMoveToPreviousPage)
            {
                if (CurrentPageIndex == (int)BEPT_PAGE.WELCOME)
                    CurrentPage = this.Pages[CurrentPageIndex - 1];

                // Reading CurrentStepPageIndex reads StepPages, which builds the step pages for
                // SelectedTool if the list is empty. Off the step list the index is -1, so this
                // branch is skipped after the move to the license page.
                if (CurrentStepPageIndex > 0)
                    CurrentPage = StepPages[CurrentStepPageIndex - 1];

                // Clears the flag on the page just reached, so it is treated as not yet completed.
                CurrentPage.IsNavigationDone = false;
            }
        }
        #endregion

        #region NEXT Command

        public ICommand MoveNextCommand
        {
            get
            {
                // CanExecute asks the current page IsNextPageValid, so each page controls when
                // Next is enabled.
                if (_moveNextCommand == null)
                    _moveNextCommand = new RelayCommand(() => MoveToNextPage(), () => CanMoveToNextPage);

                return _moveNextCommand;
            }
        }

        /// <summary>
        /// To handle set proper state of the Next Button before navigating to the Next Step
        /// </summary>
        private bool CanMoveToNextPage
        {
            get
            {
                return ((CurrentPage != null) && (CurrentPage.IsNextPageValid()));
            }
        }

        /// <summary>
        /// This procedure moves the CurrentPage to be the value of the NextPage property of the CurrentStep 
        /// or display the report page based on the instance of the current step.
        /// </summary>
        private void MoveToNextPage()
        {
            string methodName = ToString() + "::MoveToNextPage";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", methodName);
            // Checked again because the command can also be invoked without the binding's
            // CanExecute query.
            if(CanMoveToNextPage)
            {
                System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // Switches this thread to en-US for the rest of the run; it is not restored, so
                // later formatting and parsing on this thread use en-US.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo ("en-US");
                Log.LogMessage(LogLevel.DEBUG, " {0} culture infor : before {1}, after = {2}", methodName, culture.EnglishName, System.Threading.Thread.CurrentThread.CurrentCulture.EnglishName);

                // The branch order matters: the license and welcome pages are not in StepPages, so
                // they are matched by their Pages index before the step index checks, which would
                // see -1 for them.
                if (CurrentPageIndex == (int)BEPT_PAGE.DISPLAY_EULA)
                {
                    // The page can refuse to advance by returning false, leaving the current page
                    // in place.
                    if (CurrentPage.MoveToNextPage())
                    {
                        CurrentPage.IsNavigationDone = true;
                        CurrentPage = this.Pages[CurrentPageIndex + 1];
                        CurrentPage.InitPage();
                    }
                }
                else if (CurrentPageIndex == (int)BEPT_PAGE.WELCOME)
                {
                    // On the welcome page the step pages are always rebuilt for the tool just
                    // chosen, even if a list exists, so fresh page view models are used while the
                    // shared data models carry over.
                    if (CurrentPage.MoveToNextPage())
                    {
                        CreateStepPages();
                        CurrentPage.IsNavigationDone = true;
                        // Assigning CurrentPage also raises the StepPages notification, which is
                        // how the view learns of the collection CreateStepPages just replaced.
                        CurrentPage = StepPages[0];
                        CurrentPage.InitPage();
                    }
                }
                else if (CurrentStepPageIndex < (StepPages.Count-1)) //check if currentpage is not Last page
                {
                    if (CurrentPage.MoveToNextPage()) 
                    {
                        CurrentPage.IsNavigationDone = true;    
                        CurrentPage = StepPages[CurrentStepPageIndex+1];
                        CurrentPage.InitPage();
                    }
                }
                else if (CurrentStepPageIndex == (StepPages.Count-1))
                {
                    DialogResult confirmResult = System.Windows.Forms.MessageBox.Show(Resources.Strings.Text_ToolkitHomeMsg1, Resources.Strings.WizardBEPTDialog_Title, MessageBoxButtons.YesNo);
                    if (confirmResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        Log.LogMessage(LogLevel.DEBUG, "{0} - calling Display Home : ", methodName);
                        MoveToHomePage();
                    }
                }
            }

            Log.LogMessage(LogLevel.DEBUG, "{0} - End : ", methodName);
        }

        #endregion

        #region Consumed by UserControls

        /// <summary>
        /// Gets/sets the WizardPage view model that is currently visible. This value changes as the user proceeds 
        /// forward and back through the Wizard.
        /// </summary>
        public WizardPageViewModelBase CurrentPage
        {
            // Set only inside this class, so navigation always goes through the commands.
            get
            {
                return _currentPage;
            }
            private set
            {
                // Assigning the page already shown does nothing, so no notifications are raised
                // and IsCurrentPage is not toggled.
                if (value == _currentPage)
                    return;

                // Exactly one page carries IsCurrentPage true: the old page is cleared before the
                // new one is marked.
                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;
                
                _currentPage = value;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;


                // These properties are computed from CurrentPage and have no notifications of
                // their own, so each must be announced here. A new property derived from
                // CurrentPage needs its name added to this list.
                OnPropertyChanged("CurrentPage");
                OnPropertyChanged("IsOnLastPage");
                OnPropertyChanged("CurrentPageLabel");
                OnPropertyChanged("IsCancelButtonVisible");
                OnPropertyChanged("IsNextButtonVisible");
                OnPropertyChanged("IsBackButtonVisible");
                OnPropertyChanged("IsHomeButtonVisible");
                OnPropertyChanged("IsSettingsButtonVisible");
                OnPropertyChanged("IsLeftPanelVisible");
                OnPropertyChanged("IsPageNumberVisible");
                OnPropertyChanged("IsToolPanelVisible");
                OnPropertyChanged("CurrentTool");
                OnPropertyChanged("StepPages");
                OnPropertyChanged("ToolkitHeaderImage");
                
            }
        }

        /// <summary>
        /// Gets the Current Tool user has selected. 
        /// </summary>
        public Tool SelectedTool
        {
            get
            {
                return _selectedTool;
            }
            // Set only through DisplayWelcome and the constructor; MoveToHomePage changes the
            // page's tool but leaves this value as the last chosen tool.
            private set
            {
                _selectedTool = value;
                OnPropertyChanged("SelectedTool");               
            }
        } 
        /// <summary>
        /// Top Left Corner of the main ApplicationWindow
        /// </summary>
        public ImageSource ToolkitHeaderImage
        {
            get
            {
                return _toolkitHeaderImage;
            }
            set
            {
                _toolkitHeaderImage = value;
                OnPropertyChanged("ToolkitHeaderImage");
            }
        }
        /// <summary>
        /// Gets the "Step x of n" label, which is used to indicate the current progress through the Wizard.
        /// </summary>
        public string CurrentPageLabel
        {
            get
            {  
                // Uses the zero-based step index plus one. The second of five deduplication pages
                // shows "Step 2 of 5"; off the step list the index is -1, giving "Step 0 of n".
                // Reading StepPages can build the pages for SelectedTool.
                return string.Format("Step {0} of {1}", CurrentStepPageIndex + 1, StepPages.Count);
            }
        }

        /// <summary>
        /// Set true by OnRequestClose just before RequestClose is raised.
        /// </summary>
        public bool CleanupDone { get; set; }

        /// <summary>
        /// This property is used to control appropriate page navigation behavior by comparing current page with the last page.
        /// </summary>
        public bool IsOnLastPage
        {
            get
            {
                bool isonlastPage = false;
                // True only when the current page is the final step page; on the license or
                // welcome page the index is -1, so this is false.
                isonlastPage = CurrentStepPageIndex == StepPages.Count-1;
                return isonlastPage;
            }
        }

        /// <summary>
        /// Gets the read-only collection of WizardePageViewModel objects which represent the navigational elements of the Wizard.
        /// </summary>
        public ReadOnlyCollection<WizardPageViewModelBase> Pages
        {
            get
            {
                if (_pages == null)
                    CreatePages();

                return _pages;
            }
        }
        
        /// <summary>
        /// Gets or sets the step pages of the selected tool; they are created when the collection is empty.
        /// </summary>
        public ObservableCollection<WizardPageViewModelBase> StepPages
        {
            get
            {
                // An empty list is treated like a missing one, so clearing it in MoveToHomePage
                // makes the next read rebuild pages for SelectedTool.
                if (_stepPages == null || _stepPages.Count == 0)
                    CreateStepPages();

                return _stepPages;
            }
            set 
            { 
                // Replaces the collection without a notification; the view sees the change when
                // CurrentPage next changes.
                _stepPages = value;
            }           
        }

        #endregion


        #region User Control Properties

        /// <summary>
        /// Returns the resource text for visible or hidden, chosen by the current page's flag; with
        /// no current page the button shows.
        /// </summary>
        public string IsNextButtonVisible
        {
            get
            {
                if (CurrentPage != null && CurrentPage.HideNextButton)
                    return Resources.Strings.Text_Hidden;
                else
                    return Resources.Strings.Text_Visible;
            }
        }
        public string IsBackButtonVisible
        {
            get
            {
                if (CurrentPage != null && CurrentPage.HideBackButton)
                    return Resources.Strings.Text_Hidden;
                else
                    return Resources.Strings.Text_Visible;
            }
        }
        /// <summary>
        /// Unlike the other button and panel properties, a hidden Cancel returns the collapsed text
        /// rather than the hidden text.
        /// </summary>
        public string IsCancelButtonVisible
        {
            get
            {
                if (CurrentPage != null && CurrentPage.HideCancelButton)
                    return Resources.Strings.Text_Collapsed;
                else
                    return Resources.Strings.Text_Visible;
            }
        }
        public string IsHomeButtonVisible
        {
            get
            {
                if (CurrentPage != null && CurrentPage.HideHomeButton)
                    return Resources.Strings.Text_Hidden;
                else
                    return Resources.Strings.Text_Visible;
            }
        }
        public string IsSettingsButtonVisible
        {
            get
            {
                if (CurrentPage != null && CurrentPage.HideSettingsButton)
                    return Resources.Strings.Text_Hidden;
                else
                    return Resources.Strings.Text_Visible;
            }
        }
       
        public string IsLeftPanelVisible
        {
            get
            {
                if (CurrentPage != null && CurrentPage.HideLeftPanel)
                    return Resources.Strings.Text_Hidden;
                else
                    return Resources.Strings.Text_Visible;
            }
        }
        public string IsPageNumberVisible
        {
            get
            {
                if (CurrentPage != null && CurrentPage.HidePageNumber)
                    return Resources.Strings.Text_Hidden;
                else
                    return Resources.Strings.Text_Visible;
            }
        }
        public string IsToolPanelVisible
        {
            get
            {
                if (CurrentPage != null && CurrentPage.HideToolPanel)
                    return Resources.Strings.Text_Hidden;
                else
                    return Resources.Strings.Text_Visible;
            }
        }
        #endregion

        #region RequestClose [event]
        /// <summary>
        /// Raised when this ApplicationWindow should be closed.
        /// </summary>
        public event EventHandler RequestClose;
        #endregion

        #region Home Page Command
        /// <summary>
        /// Command for the Moving to Homepage
        /// </summary>
        public ICommand HomeCommand
        {
            get
            {
                // Home asks for confirmation through DisplayHome before any cleanup runs.
                if (_homeCommand == null)
                    _homeCommand = new RelayCommand(() => DisplayHome());

                return _homeCommand;
            }
        }

        /// <summary>
        /// This procedure displays the home screen and cleans the applications registry for the selected Tool.
        /// </summary>
        private void MoveToHomePage()
        {
            // The order is: telemetry for report pages, cleanup of the page being left, reset of
            // its tool view, switch to the welcome page, then clearing the step list. Any
            // exception stops the sequence and is only logged, and the cursor is restored in every
            // case.
            string methodName = ToString() + "::MoveToHome";
            try
            {
                //Set the cursor to waitcursor
                System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;
                Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", methodName);
                Log.LogMessage(LogLevel.DEBUG, "{0} - Switching to home page : ", methodName);
                // Telemetry is sent only when home is reached from one of the three report page
                // types, so SelectedTool still names the tool whose data is reported.
                if (CurrentPage is ReportPageViewModel || CurrentPage is View.Wizard.Performance.ReportPageViewModel || CurrentPage is View.Wizard.Capacity.CapacityReportViewModel)
                {
                    //Code Change for Telemetry.
                    SendTelemetryPing();
                }

                // Runs on the page being left, before CurrentPage moves to the welcome page.
                CurrentPage.CancelAndCleanup();

                CurrentPage.CurrentTool = new Tool(Toolkit_Tool.UNKNOWN, "unknown", "unknown");
                CurrentPage.ChangeToolView(CurrentPage.CurrentTool);

                // Uses the field directly; it is never null here because the constructor has
                // already read Pages.
                CurrentPage = _pages[(int)BEPT_PAGE.WELCOME];
                CurrentPage.InitPage();
                // Empties the step list in place; the StepPages getter treats an empty list as not
                // built.
                StepPages.Clear();
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.WARNING, "{0} - Exception met {1}", methodName, ex.Message);
            }
            finally
            {
                System.Windows.Application.Current.MainWindow.Cursor = null; //reset the cursor to default
            }
        }

        /// <summary>
        /// This procedure does confirmation regarding Home page and call Move to home page
        /// </summary>
         private void DisplayHome()
        {
            // Used by Home and by Cancel on step pages. Nothing changes on No. On Yes it checks
            // the analyzer state when leaving the analysis page, then calls MoveToHomePage.
            string methodName = ToString() + "::DisplayHome";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", methodName);
            //Ask for confirmation home page from any page.
            DialogResult confirmResult = System.Windows.Forms.MessageBox.Show(Resources.Strings.Text_AbortToHomeMsg, Resources.Strings.WizardBEPTDialog_Title, MessageBoxButtons.YesNo);
            {
                //Yes to confirm the cancel
                if (confirmResult == System.Windows.Forms.DialogResult.Yes)
                {
                    if (CurrentPage is AnalyzerPageViewModel)
                    {
                        // Reads the analyzer's AbortAnalysis property; a false value is only
                        // logged as a warning and does not stop the move home.
                        bool isAnalysisCanceled = dedupcollector.AbortAnalysis;
                        if (!isAnalysisCanceled)
                        {
                            Log.LogMessage(LogLevel.WARNING, "{0} - Proper Registry Clean up was not Done when cancel was clicked  ", methodName);
                        }
                    }
                    MoveToHomePage();
                }

            }
        }
        #endregion

        #region Settings Page Command
        /// <summary>
        /// Command for displaying the Settings Page
        /// </summary>
        public ICommand SettingsCommand
        {
            get
            {
                if (_settingCommand == null)
                    _settingCommand = new RelayCommand(() => DisplayDialog());

                return _settingCommand;
            }
        }
     
        /// <summary>
        /// ShowDialog blocks until the logging dialog closes, so the End log entry comes after the
        /// user dismisses it.
        /// </summary>
        private void DisplayDialog()
        {
            string methodName = ToString() + "::DisplayDialog";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", methodName);
            
            View.Dialogs.Pages.EnableLoggingDialog enableDialog = new View.Dialogs.Pages.EnableLoggingDialog();
            enableDialog.ShowDialog();
            
            Log.LogMessage(LogLevel.DEBUG, "{0} - End : ", methodName);

        }
        #endregion

        #region Create Pages
        /// <summary>
        /// Creates the Pages
        /// </summary>
        private void CreatePages()
        {
            // The order here defines the BEPT_PAGE indices: the license page is 0 and the welcome
            // page is 1.
            List<WizardPageViewModelBase> listPages = new List<WizardPageViewModelBase>();
            listPages.Add(new DisplayEulaViewModel());
            listPages.Add(new WelcomePageViewModel(_partnerInfo));
            
            _pages = new ReadOnlyCollection<WizardPageViewModelBase>(listPages);
        }


        /// <summary>
        /// This method populates ObservableCollection containing WizardPageViewModelBase instances.  
        /// </summary>
        private void CreateStepPages()
        {
            //add common resource dictionary here
             ResourceDictionary resourceDict = new ResourceDictionary();
             resourceDict.Source = new System.Uri("pack://application:,,,/Resources;component/WizardResourceDictionary.xaml");
 
             List<WizardPageViewModelBase> listPages = new List<WizardPageViewModelBase>();
            
            // The tool chosen on the welcome page decides the list. The deduplication pages share
            // one analyzer; the capacity and performance pages share their data model and partner
            // info.
            Toolkit_Tool toolType = this.SelectedTool.ToolType;
            switch (toolType)
            {
                case Toolkit_Tool.DA:
                    // Deduplication
                    listPages.Add(new AddComputersPageViewModel(this.dedupcollector));
                    listPages.Add(new BrowsePageViewModel(this.dedupcollector));
                    listPages.Add(new AnalyzerPageViewModel(this.dedupcollector));
                    listPages.Add(new UsagePageViewModel(this.dedupcollector));
                    listPages.Add(new ReportPageViewModel(this.dedupcollector, _partnerInfo));
                    break;

                case Toolkit_Tool.CR:
                    //Capacity Reporting 
                    listPages.Add(new View.Wizard.Capacity.AddComputersPageViewModel(_capacityData));
                    listPages.Add(new View.Wizard.Capacity.SelectResourcePageViewModel(_capacityData));
                    listPages.Add(new View.Wizard.Capacity.CapacityReportViewModel(_capacityData, _partnerInfo));
                    break;
                
                case Toolkit_Tool.PA:
                    //Performance Assessment
                    listPages.Add(new View.Wizard.Performance.AddComputersPageViewModel(_performanceData));
                    listPages.Add(new View.Wizard.Performance.PerfAnalyzerPageViewModel(_performanceData));
                    listPages.Add(new View.Wizard.Performance.ReportPageViewModel(_performanceData, _partnerInfo));
                    break;

                // The UNKNOWN tool, the starting value, gets a single deduplication add-computers
                // page, so the list is never empty after a build.
                case Toolkit_Tool.UNKNOWN:
                    listPages.Add(new AddComputersPageViewModel(this.dedupcollector));          
                    break;
            }

            // Goes through the setter, which replaces the collection without raising a
            // notification.
            StepPages = new ObservableCollection<WizardPageViewModelBase>(listPages);

            // Every new page gets the selected tool and starts not completed, whatever state
            // earlier instances had.
            foreach (var page in StepPages)
            {
                page.CurrentTool = this.SelectedTool;
                page.IsNavigationDone = false;
            }

        }

        /// <summary>
        /// Gets the index of current StepPage in the StepPages collection. Used by OnNext() and OnBack().
        /// </summary>
        private int CurrentStepPageIndex
        {
            // Returns -1 with no current page, or when the current page is the license or welcome
            // page. Reading StepPages can build the step pages as a side effect.
            get
            {
                if (CurrentPage == null)
                    return -1;

                return StepPages.IndexOf(CurrentPage);
            }
        }

        private int CurrentPageIndex
        {
            get
            {
                if (CurrentPage == null)
                    return -1;

                // Gives 0 or 1 only for the license and welcome pages; on any step page IndexOf
                // yields -1.
                return this.Pages.IndexOf(CurrentPage);
            }
        }
        #endregion

        #region On Request Close

        /// <summary>
        /// Public so the window can call it directly. It cleans up the deduplication analysis if
        /// needed, then the current page, sets CleanupDone and raises RequestClose. An exception in
        /// any step is logged and RequestClose is then not raised.
        /// </summary>
        public void OnRequestClose()
        {
            string methodName = ToString() + "::OnRequestClose";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", methodName);

            try
            {
                //Set the cursor to wait cursor
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // In the deduplication list, index 2 is the analyzer page, so registry cleanup
                // runs from the analyzer page onward (indices 2, 3 and 4) and not on the
                // add-computers or browse pages.
                if (SelectedTool.ToolType == Toolkit_Tool.DA)
                {
                    if (CurrentStepPageIndex == 2)
                    {
                        bool isAnalysisCanceled = dedupcollector.AbortAnalysis;
                    }
                    if (CurrentStepPageIndex >= 2)
                    {
                        Log.LogMessage(LogLevel.DEBUG, "{0} - Calling  : dedupcollector.LaunchCleanupReg() ", methodName);
                        dedupcollector.LaunchCleanupReg();
                        Log.LogMessage(LogLevel.DEBUG, "{0} - Returned from  : dedupcollector.LaunchCleanupReg() ", methodName);
                    }
                }

                // Runs for every tool; a null CurrentPage would throw here and be caught below,
                // skipping RequestClose.
                CurrentPage.CancelAndCleanup();

                CleanupDone = true;
                // Raised only after cleanup and after CleanupDone is set, so a handler that closes
                // the window sees the flag as true.
                if (RequestClose != null)
                    RequestClose(this, new EventArgs());
                Log.LogMessage(LogLevel.DEBUG, "{0} - Returned from  : CancelAndCleanup() ", methodName);
            }
            catch(Exception ex)
            {
                Log.LogMessage(LogLevel.WARNING, "{0} - Exception occured : {1}", methodName, ex.Message);
            }
            finally
            {
                ///Reset the cursor to normal
                System.Windows.Forms.Cursor.Current = null;
                Log.LogMessage(LogLevel.DEBUG, "{0} - cursor reset : ", methodName);
            }
        }
        #endregion

        #region Private utility functions

        /// <summary>
        /// This function sends telemetry ping to the telemetry server
        /// Network connection is needed for sending ping.
        /// If network is not avilable function will not send telemetry data
        /// </summary>
        private void SendTelemetryPing()
        {
            // Nothing is sent unless the telemetry constant is on and a network interface reports
            // availability. Any failure while preparing the burst is logged and never reaches the
            // navigation code that called it.
            string methodName = ToString() + "::SendTelemetryPing";
            Log.LogMessage(LogLevel.DEBUG, "{0} - Start : ", methodName);
            try
            {
                if(Constants.REPORT_TELEMETRY)
                {
                    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                    {
                        Log.LogMessage(LogLevel.DEBUG, "{0} -  Network connection is available . ", methodName);
                        // Each tool passes its own data source to the telemetry object: the
                        // analyzer for deduplication, and the capacity or performance model for
                        // the other two.
                        switch (this.SelectedTool.ToolType)
                        {
                            case Toolkit_Tool.DA:
                               Log.LogMessage(LogLevel.DEBUG, "{0} - Calling  : Telemetry Prepare Burst for deduplication assessment. ", methodName);
                               BedatTelemetry telemetryDA = new BedatTelemetry(Constants.PRODUCT, Constants.APP_VERSION, Constants.BUILD_VERSION, this.dedupcollector);
                               telemetryDA.PrepareBurst();
                               break;

                            case Toolkit_Tool.CR:
                               Log.LogMessage(LogLevel.DEBUG, "{0} - Calling  : Telemetry Prepare Burst for Capacity Reporting. ", methodName);
                               BedatTelemetry telemetryCR = new BedatTelemetry(Constants.PRODUCT, Constants.APP_VERSION, Constants.BUILD_VERSION, this._capacityData);
                               telemetryCR.PrepareBurstForCapacityReporting();
                               break;

                            case Toolkit_Tool.PA:
                               Log.LogMessage(LogLevel.DEBUG, "{0} - Calling  : Telemetry Prepare Burst for Performance Reporting. ", methodName);
                               BedatTelemetry telemetryPA = new BedatTelemetry(Constants.PRODUCT, Constants.APP_VERSION, Constants.BUILD_VERSION, this._performanceData);
                               telemetryPA.PrepareBurstForPerformanceReporting();
                               break;

                           // Covers UNKNOWN, which can occur only if a report page is shown
                           // without a chosen tool.
                           default:
                               Log.LogMessage(LogLevel.WARNING, "{0} -Unkown tool type. ", methodName);
                               break;
                        }
                    }
                    else
                        Log.LogMessage(LogLevel.WARNING, "{0} - Network connection not available . ", methodName);
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(LogLevel.WARNING, "{0} - Exception occured : {1}", methodName, ex.Message);
            }

            Log.LogMessage(LogLevel.DEBUG, "{0} - End : ", methodName);
        }
        #endregion

        #region WizardViewModel Data Members [private]

        /// <summary>
        /// Only the first two values match real positions, in Pages; the step pages are addressed
        /// by their position in StepPages.
        /// </summary>
        private enum BEPT_PAGE
        {
            DISPLAY_EULA,
            WELCOME,
            ADD_COMPUTERS,
            BROWSE,
            DA_ANALYZER,
            DA_USAGE,
            DA_REPORT
        }
        #endregion

        #region PropertyChanged [event]
        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate first, so a handler removed between the null check and the call
            // cannot leave a null reference to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        #endregion
    }
}
