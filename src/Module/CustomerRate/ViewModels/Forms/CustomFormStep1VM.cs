/*
 * First step of a custom form. The command parameter is read as the score and set on a new
 * CustomFormStep2VM built for the same form, and that step's page is pushed.
 */
using App.Forms;
using App.Module.CustomerRate.Views.Forms;
using System;
using System.Windows.Input;
using TalvoNex.Core.Models.Form;
using Xamarin.Forms;

namespace App.Module.CustomerRate.ViewModels.Forms
{
    public class CustomFormStep1VM : App.Forms.BaseViewModel
    {
        public ICommand OnNextCommand { get; }
        public FormModel Form { get; private set; }
        public bool LiveMode { get; set; }

        public CustomFormStep1VM(FormModel form)
        {
            OnNextCommand = new Command(obj =>
            {
                OnNext(obj);
            });
            Form = form;
        }

        private void OnNext(object obj)
        {
            // Convert.ToInt32 accepts a boxed number or a numeric string, so a button parameter of
            // "7" gives a score of 7.
            var score = Convert.ToInt32(obj);
            var vm = new CustomFormStep2VM(Form) { Score = score };
            var page = new CustomFormStep2Page(vm);
            // The push is started and not awaited; the discard drops its task.
            _ = Navigation.PushAsync(page);
        }
    }
}
