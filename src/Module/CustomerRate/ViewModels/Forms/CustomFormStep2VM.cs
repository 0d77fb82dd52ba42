/*
 * Holds the second step of a custom form: the form, the score carried from step one, and the
 * contact and notes fields bound from the page.
 */
using System.Windows.Input;
using TalvoNex.Core.Models.Form;
using Xamarin.Forms;

namespace App.Module.CustomerRate.ViewModels.Forms
{
    public class CustomFormStep2VM : App.Forms.BaseViewModel
    {
        public ICommand OnNextCommand { get; }
        public FormModel Form { get; set; }
        /// <summary>
        /// CustomFormStep1VM sets this through an object initializer right after construction.
        /// </summary>
        public int Score { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Notes { get; set; }

        public CustomFormStep2VM(FormModel form)
        {
            OnNextCommand = new Command(obj =>
            {
                OnNext(obj);
            });
            Form = form;
        }

        private void OnNext(object obj)
        {
        }
    }
}
