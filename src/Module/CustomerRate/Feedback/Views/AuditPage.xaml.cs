/*
 * Builds a feedback page for one audit by binding a new AuditVM, giving it the page's navigation,
 * and starting its load command with the given audit id.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App.Forms.Audit.ViewModels;
using App.Forms.Audit.Views;
using App.Forms.Views;

using App.Module.Base.Services;


namespace App.Module.CustomerRate.Feedback.Views
{
    public partial class AuditPage : ContentPage
    {
        public AuditPage(int auditId)
        {
            InitializeComponent();
			AppAnalytics.SelectView(this);
			
            Title = "Feedback";
            var vm = new AuditVM();
            vm.Navigation = this.Navigation;
            BindingContext = vm;
            // The load runs last, after the view model is bound and holds the page's navigation.
            vm.OnLoadDataCommand.Execute(auditId);
        }
    }
}
