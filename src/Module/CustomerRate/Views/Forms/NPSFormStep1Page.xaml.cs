/*
 * Code-behind for the first step of the NPS form. It binds the supplied view model, shows a back
 * button only when not in live mode, and converts a tap on one of four rating views into the view
 * model's next command with a score.
 */
using App.Module.Base.Services;
using App.Module.CustomerRate.ViewModels.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Module.CustomerRate.Views.Forms
{
    public partial class NPSFormStep1Page : ContentPage
    {
        public NPSFormStep1Page(NPSFormStep1VM vm)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);

            vm.Navigation = Navigation;
            BindingContext = vm;

            NavigationPage.SetHasBackButton(this, !vm.LiveMode);

            // The four views share this one recognizer; comparing the sender against each view
            // finds the tapped one.
            var rateClick = new TapGestureRecognizer();
            rateClick.Tapped += (object sender, EventArgs e) =>
            {
                // For example, tapping rateBad sends 2 and rateVeryGood sends 5; the value 0
                // remains only if no view matches.
                int value = 0;
                if (sender == rateBad) value = 2;
                if (sender == rateNormal) value = 3;
                if (sender == rateGood) value = 4;
                if (sender == rateVeryGood) value = 5;

                vm.OnNextCommand.Execute(value);
            };
            rateVeryGood.GestureRecognizers.Add(rateClick);
            rateGood.GestureRecognizers.Add(rateClick);
            rateNormal.GestureRecognizers.Add(rateClick);
            rateBad.GestureRecognizers.Add(rateClick);
        }
    }
}
