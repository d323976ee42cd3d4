#region "Impoted Namespaces"

using System.CodeDom.Compiler;
using System.Windows.Controls;

#endregion "Impoted Namespaces"

namespace View.Wizard.Pages
{
    /// <summary>
    /// A class to displat the eula and telemetry policy.
    /// </summary>
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")] public partial class DisplayEulaView : UserControl
    {
        /// <summary>
        /// Displta telemetry policy and eula.
        /// </summary>
        public DisplayEulaView()
        {
            InitializeComponent();
        }
    } //End class DisplayEulaView.
} //End namespace View.Wizard.Pages.
