namespace View.Wizard.Performance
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
        /// Creates the same named elements as the View.Wizard.Pages page of the same name. The two
        /// classes differ only by namespace, so a change to one is not seen by the other.
        /// </summary>
        public AddComputersPageView()
        {
            InitializeComponent();
        }
        #endregion constructor
    }
}
