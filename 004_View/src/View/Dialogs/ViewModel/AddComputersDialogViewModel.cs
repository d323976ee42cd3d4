using System.Net.NetworkInformation;
using View.Structures;
using View.Wizard.ViewModel;

namespace View.Dialogs.ViewModel
{
    /// <summary>
    /// This is the dialog view model. Each dialog should have a viewmodel that represents what
    /// can be done on the page. 
    /// </summary>
    internal class AddComputersDialogViewModel
    {
        #region"COSTRUCTOR"
        /// <summary>
        /// Holds no state; the dialog works on the list passed to its own constructor.
        /// </summary>
        public AddComputersDialogViewModel()
        {
        }
        #endregion
    }
}
