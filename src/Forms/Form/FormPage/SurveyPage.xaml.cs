using App.Module.Base.Services;
using Xamarin.Forms;

namespace App.Forms.Form.FormPage
{
    /// <summary>
    /// A free-text form page: one row per question of its first section and a Next button.
    /// </summary>
    public partial class SurveyPage : ContentPage
    {
        public SurveyPage(FormVM vm)
        {
            InitializeComponent();
            AppAnalytics.SelectView(this);
            NavigationPage.SetHasBackButton(this, !vm.LiveMode);
            vm.Navigation = Navigation;
            BindingContext = vm;
            Title = vm.PageModel.Title;
        }
    }
}
