/*
 * Wizard page view whose code-behind loads its XAML and blocks typed text that does not parse as
 * an integer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace View.Wizard.Pages
{
    /// <summary>
    /// Interaction logic for UsagePageView.xaml
    /// </summary>
    public partial class UsagePageView : UserControl
    {
        public UsagePageView()
        {
            InitializeComponent();
        }

        private void PreviewTextInputToNumeric(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (sender.GetType() == typeof(TextBox))
                {
                    Convert.ToInt32(e.Text);
                }
            }
            catch
            {
                // Marking the event handled stops rejected input such as "a" reaching the TextBox,
                // while "7" parses and passes.
                e.Handled = true;
            }
        }
    }
}
