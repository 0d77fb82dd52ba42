/*
 * Lists the company's locations and adds new ones. OnLoadDataAsync fetches every location for the
 * current identity on a worker thread and republishes LocationList. OnAddAsync shows a name
 * prompt. Its callback builds an EditLocationRequest for the current company, calls CreateOrEdit,
 * and reloads the list when that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using App.Forms;
using App.Forms.Core;
using TalvoNex.Core.Models.Location;
using TalvoNex.Core.Models.Location.Api;
using TalvoNex.Core.Services.Location;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace App.Module.CustomerRate.ViewModels.Location
{
    public class LocationListVM : App.Forms.BaseViewModel
	{
        public ICommand OnLoadDataCommand { get; }
        public ICommand OnAddCommand { get; }
		public List<LocationModel> LocationList { get; set; }

		private readonly LocationService _locationService = new LocationService();

        public LocationListVM()
		{
			LocationList = new List<LocationModel>();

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

		private async Task OnAddAsync(object param)
		{
			var prompt = new PromptConfig
			{
				InputType = InputType.Name,
				Title = "Please enter location name",
				Placeholder = "Location name",
			};
			// This handler runs when the prompt is closed. OnAddAsync itself returns as soon as
			// the prompt is shown.
			prompt.OnAction += async result =>
			{
				// Cancel gives a result that is not Ok, and nothing is created.
				if (!result.Ok)
					return;

				var name = result.Text;
				// Only null or empty text is rejected here, so a name made only of spaces is still
				// sent.
				if (string.IsNullOrEmpty(name))
				{
					await DialogService.Info("Location name is empty.");
					return;
				}

				// The company id from the shared state is used both as the request identity and as
				// the owner on the new location model.
				var companyId = CustomerRateState.Instance.CompanyId;
				var request = new EditLocationRequest
				{
					Identity = new global::TalvoNex.Core.Models.Common.Api.IdentityRequest
					{
						CompanyId = companyId
					},
					Model = new LocationModel
					{
						CompanyId = companyId,
						Name = name
					}
				};

				// CreateOrEdit is called directly inside the callback rather than through
				// Task.Run.
				var response = _locationService.CreateOrEdit(request);
				if (response != null && response.Success)
					OnLoadDataCommand.Execute(null);
			};
			UserDialogs.Instance.Prompt(prompt);
		}

		private async Task OnLoadDataAsync(object param)
		{
			var locations = await Task.Run(() => _locationService.All(App.Forms.Core.IdentityRequestExt.Get()));

			IsRefreshing = false;
			// ToList gives a new list, so the binding sees a new reference when LocationList is
			// announced.
			LocationList = locations.ToList();
			OnPropertyChanged(nameof(LocationList));
		}
	}
}
