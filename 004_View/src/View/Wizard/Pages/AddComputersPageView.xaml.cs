namespace View.Wizard.Pages
{
    using System.Windows.Controls;
    using View.Utility;
    using View.Model;
    using View.Common;
    using System.Windows.Media.Animation;
    using System.Windows;
    using View.Properties;
    using Model.OperationalMode;
    using Wrapper.Common;
    using Microsoft.Win32;
    using Model.Wmi;
    using Model.Miscellaneous;
    using Model.CommonConstants;
    using Model.Password;
    using View.Telemetry;
    using Model.CpasBackup;
    using View.Utility.Settings;
    using Model.LogManagement;
    using Model.Diagnostics;

    /// <summary>
    /// Interaction logic for AddComputersPageView.xaml
    /// </summary>
    public partial class AddComputersPageView : UserControl
    {
        #region constructor

        /// <summary>
        /// InitializeComponent creates the checkbox, the three buttons and listofMachines. Wire
        /// handlers or fill the list only after it. A class of the same name lives in
        /// View.Wizard.Performance, so references need the full namespace.
        /// </summary>
        public AddComputersPageView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
