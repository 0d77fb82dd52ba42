/*
 * Shows the audits for the selected day. It creates an AuditListVM and watches its AuditList
 * notifications to switch between the empty panel and the list. It reloads each time the page
 * appears and opens an AuditPage for a tapped item.
 */
using System;
using App.Forms.Core;
using App.Module.Base.Services;
using App.Module.CustomerRate.Feedback.ViewModels;
using TalvoNex.Core.Models.AuditMetadata;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Module.CustomerRate.Feedback.Views
{
	public partial class AuditListPage : ContentPage
	{
		private AuditListVM _vm;

		public AuditListPage()
		{
			InitializeComponent();
            AppAnalytics.SelectView(this);
            Title = "Feedbacks";

			_vm = new AuditListVM();
			_vm.Navigation = Navigation;
			BindingContext = _vm;
			_vm.PropertyChanged += OnPropertyChanged;
		}

		void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(_vm.AuditList))
			{
				UpdateUI();
			}
		}

		void UpdateUI()
		{
			noPanel.IsVisible = _vm.AuditList.Count == 0;
			listView.IsVisible = _vm.AuditList.Count > 0;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Reloading on every appearance means returning from an audit's page shows fresh data
			// for the current day.
			_vm.OnLoadDataCommand.Execute(null);
		}

		async void ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			var item = e.SelectedItem as AuditMetadataModel;
			if (item == null)
				return;

			// Clearing the selection lets the same row be tapped again. That clear raises
			// ItemSelected with a null item, which the null check above returns from.
			listView.SelectedItem = null;
			await Navigation.PushAsync(new Feedback.Views.AuditPage(item.Id));
		}
        void OnRefreshClicked(object sender, EventArgs e)
        {
            // The view model parses this string as a boolean to decide that this manual refresh
            // shows a busy indicator.
            _vm.OnLoadDataCommand.Execute("True");
        }
    }
}
