using System.Windows.Input;
using TalvoNex.Core.Models.Form;
using Xamarin.Forms;

namespace App.Module.CustomerRate.ViewModels.Forms
{
    public class NPSFormStep2VM : App.Forms.BaseViewModel
    {
        public FormModel Form { get; private set; }
        public ICommand OnNextCommand { get; }

        public bool LiveMode { get; set; }
        public int Score { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Holds the first step's score and the contact details collected on the second step of the
        /// NPS flow.
        /// </summary>
        public NPSFormStep2VM(FormModel form)
        {
            OnNextCommand = new Command(obj =>
            {
                OnNext(obj);
            });
            Form = form;
        }

        /// <summary>
        /// Executing OnNextCommand currently has no effect.
        /// </summary>
        private void OnNext(object obj)
        {
        }
    }
}
