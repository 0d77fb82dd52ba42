/*
 * Loads the form metadata list for the current identity on a worker thread and publishes it with a
 * change notification. The add command opens the support popup with a prompt for form details.
 * IsAdVisible and IsSupportVisible always return true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using App.Module.Support;
using TalvoNex.Core.Models.FormMetadata;
using TalvoNex.Core.Services.Form;
using Xamarin.Forms;

namespace App.Module.CustomerRate.ViewModels.Forms
{
    public class FormListVM : App.Forms.BaseViewModel
	{
		public bool IsAdVisible { get { return true; } }
		public bool IsSupportVisible { get { return true; } }

		public global::TalvoNex.Core.Models.Location.LocationModel Location { get; set; }

		public ICommand OnLoadDataCommand { get; }
		public ICommand OnAddCommand { get; }
		public List<FormMetadataModel> Forms { get; set; } = new List<FormMetadataModel>();


		#region Construct
		public FormListVM()
		{
			OnLoadDataCommand = new Command(
		   execute: async (object param) =>
		   {
			   await OnLoadDataAsync(param);
		   });
			OnAddCommand = new Command(
				execute: async (object param) =>
				{
					await OnAddAsync(param);
				});
		}
		#endregion

        private async Task OnAddAsync(object param)
        {
            // SupportModule.Support returns without showing anything when the device has no
            // network access, so this tap may do nothing offline.
            SupportModule.Support(Navigation, "Please provide your form details.");
        }

        #region Events
        private async Task OnLoadDataAsync(object param)
		{
			var formMetadataService = new FormMetadataService();
			var forms = await Task.Run(() => formMetadataService.All(App.Forms.Core.IdentityRequestExt.Get()));

			// Clearing IsRefreshing ends the pull-to-refresh state before the new list is
			// announced.
			IsRefreshing = false;
			this.Forms = forms;
			OnPropertyChanged(nameof(Forms));
		}
		#endregion
	}
}
