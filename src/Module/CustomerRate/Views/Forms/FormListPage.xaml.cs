/*
 * Lists form metadata through FormListVM, which starts loading as soon as the page is built. When
 * a form is picked, the user chooses live mode, and the form's JSON is fetched by company and item
 * id behind a progress indicator. That JSON builds a FormNavigatorVM, which pushes the form's
 * first page.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using App.Forms;
using App.Forms.Form;
using App.Module.Base.Services;
using App.Module.CustomerRate.ViewModels.Forms;
using App.Services;
using TalvoNex.Core.Models.Common.Api;
using TalvoNex.Core.Models.Form.Page;
using TalvoNex.Core.Services.Form;
using Xamarin.Forms;

namespace App.Module.CustomerRate.Views.Forms {
    public partial class FormListPage : ContentPage {
        private FormListVM _vm;
        public FormListPage() {
            InitializeComponent();

            AppAnalytics.SelectView(this);

            _vm            = new FormListVM();
            _vm.Navigation = Navigation;
            BindingContext = _vm;
            // The load starts only after Navigation and BindingContext are set, so the view model
            // can navigate and bindings see its data.
            _vm.OnLoadDataCommand.Execute(null);
        }

        async void ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(e.SelectedItem is global::TalvoNex.Core.Models.FormMetadata.FormMetadataModel item)) { return; }

            // Clearing the selection lets the same row be tapped again; the event it raises
            // carries null and stops at the type check above.
            listView.SelectedItem = null;

            // liveMode is true only when the user taps "Yes".
            var liveMode = await UserDialogs.Instance.ConfirmAsync("Run in Live Mode", "Live Mode", "Yes", "No");

            var indicatorService  = DependencyService.Get<DialogService>();
            var formEngineService = new FormService();
            var identity          = new IdentityItemRequest { ItemId = item.Id, CompanyId = CustomerRateState.Instance.CompanyId };
            // GetString runs on a thread-pool task, so the UI thread stays free while the
            // indicator shows.
            var formJson = await indicatorService.RunWithIndicator("", 
                Task.Run(() => formEngineService.GetString(identity)));

            var vm = new FormNavigatorVM(formJson) {
                LiveMode = liveMode
            };

            vm.Navigation = Navigation;
            // Navigation is set first because PushPage uses it to show page zero.
            vm.PushPage(vm.FormModel.Pages[0]);
        }
    }
}
