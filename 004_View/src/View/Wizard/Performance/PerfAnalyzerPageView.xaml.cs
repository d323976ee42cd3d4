namespace View.Wizard.Performance
{
    #region usings
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Microsoft.Win32;
    using Model.CloudTargetManagement;
    using Model.CpasBackup;
    using Model.Miscellaneous;
    using Model.OperationalMode;
    using Model.Performance;
    using Model.Performance.Cpas.GenericDefines;
    using Model.Register;
    using Model.Wmi;
    using Telemetry;
    using Controller;
    using View.Properties;
    using View.Utility;
    using View.Utility.Settings;
    using Wrapper.Common;
    using Model.CpasBackup.Interface;
    using Model.LogManagement;
    using Model.Performance.Cpas;
    #endregion usings

    /// <summary>
    /// Interaction logic for PerfAnalyzerPageView.xaml
    /// </summary>
    public partial class PerfAnalyzerPageView : UserControl
    {
        #region constructors

        /// <summary>
        /// Creates progressBar1 and ProgressLabel from the markup. Progress updates must wait until
        /// this returns. If they come from another thread, they must go through the Dispatcher,
        /// because WPF controls belong to the thread that made them.
        /// </summary>
        public PerfAnalyzerPageView()
        {
            InitializeComponent();
        }

        #endregion constructors
    }
}
