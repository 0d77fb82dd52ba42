/*
 * Code-behind for the first step of a custom feedback form. It binds the given view model and
 * shows a back button only outside live mode. A tap on any of four rating views runs the view
 * model's next command with a numeric score.
 */
using App.Module.Base.Services;
using App.Module.CustomerRate.ViewModels.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Module.CustomerRate.Views.Forms
{
    public partial class CustomFormStep1Page : ContentPage
    {
        public CustomFormStep1Page(CustomFormStep1VM vm)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);

            vm.Navigation = Navigation;
            BindingContext = vm;

            NavigationPage.SetHasBackButton(this, !vm.LiveMode);

            // A single recognizer is shared by all four views, so the sender tells the handler
            // which one was tapped.
            var rateClick = new TapGestureRecognizer();
            rateClick.Tapped += (sender, e) =>
            {
                // Maps bad to 2, normal to 3, good to 4 and very good to 5; for example, tapping
                // rateGood executes the command with 4.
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
