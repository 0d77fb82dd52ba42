/*
 * First step of an NPS form. The command parameter is read as the score and set on a new
 * NPSFormStep2VM built for the same form, and that step's page is pushed.
 */
using App.Forms;
using App.Module.CustomerRate.Views.Forms;
using System;
using System.Windows.Input;
using TalvoNex.Core.Models.AuditMetadata;
using TalvoNex.Core.Models.Form;
using Xamarin.Forms;

namespace App.Module.CustomerRate.ViewModels.Forms
{
    public class NPSFormStep1VM : App.Forms.BaseViewModel
    {
        public FormModel Form { get; private set; }
        public ICommand OnNextCommand { get; }
        public bool LiveMode { get; set; }

        public NPSFormStep1VM(FormModel form)
        {
            Form = form;
            OnNextCommand = new Command(obj => {
                OnNext(obj);
            });
        }

        private void OnNext(object obj)
        {
            // Convert.ToInt32 accepts a boxed number or a numeric string, such as "9" from a
            // button parameter, which gives 9.
            var score = Convert.ToInt32(obj);
            var vm = new NPSFormStep2VM(Form) { Score = score };
            var page = new NPSFormStep2Page(vm);
            // The push is started and not awaited; the discard drops its task.
            _ = Navigation.PushAsync(page);
        }
    }
}
