/*
 * Lists audits one day at a time. CurrentDate starts from the shared CustomerRateState, and Next
 * and Back move that shared date, reload and notify. OnLoadDataAsync asks the audit service for
 * the span from midnight of CurrentDate to the next midnight. It then publishes AuditList with a
 * change notification, which the page uses to switch between the empty panel and the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using App.Forms;
using TalvoNex.Core.Models.AuditMetadata;
using TalvoNex.Core.Models.AuditMetadata.Api;
using TalvoNex.Core.Models.Common;
using TalvoNex.Core.Services.Audit;
using Xamarin.Forms;

namespace App.Module.CustomerRate.Feedback.ViewModels
{
    public class AuditListVM : App.Forms.BaseViewModel
	{
		private AuditMetadataService _auditMetadataService;

		public Command NextCommand { get; set; }
		public Command BackCommand { get; set; }
		/// <summary>
		/// The setter raises no change notification, so the Next and Back commands call
		/// OnPropertyChanged for it themselves.
		/// </summary>
		public DateTime CurrentDate { get; set; }

		public ICommand OnLoadDataCommand { get; }
		public ICommand OnUpgradeCommand { get; }
		public List<AuditMetadataModel> AuditList { get; set; } = new List<AuditMetadataModel>();

		public AuditListVM()
		{
			CurrentDate = CustomerRateState.Instance.CurrentDate;

			NextCommand = new Command(() =>
			{
				CurrentDate = CustomerRateState.Instance.Next();
				// The load is started before the date is announced. It runs up to its first await
				// and returns, so the new date shows while the fetch is still running.
				OnLoadDataCommand.Execute(null);
				OnPropertyChanged(nameof(CurrentDate));
			});
			BackCommand = new Command(() =>
			{
				CurrentDate = CustomerRateState.Instance.Back();
				OnLoadDataCommand.Execute(null);
				OnPropertyChanged(nameof(CurrentDate));
			});

			_auditMetadataService = new AuditMetadataService();

			OnLoadDataCommand = new Command(
				execute: async (object param) =>
				{
					await OnLoadDataAsync(param);
				});
			OnUpgradeCommand = new Command(
				execute: async (object param) =>
				{
					await OnUpgradeAsync(param);
				});
		}

		private async Task OnUpgradeAsync(object param)
		{
		}

		private async Task OnLoadDataAsync(object param)
		{
			// The refresh button passes the string "True", which Convert.ToBoolean turns into true
			// and so shows the indicator. A null parameter, as from OnAppearing, Next and Back,
			// loads quietly on a worker thread.
			var showIndicator = param != null && Convert.ToBoolean(param);
			IsRefreshing = true;

			// Example: a CurrentDate of day D at 14:30 gives Start at D 00:00 and Stop at D+1
			// 00:00, covering exactly one calendar day.
			var request = new GetAuditsRequest
			{
				LocationId = CustomerRateState.Instance.LocationId,
				CompanyId = CustomerRateState.Instance.CompanyId,
				TimeFrame = TimeFrameFilter.Custom,
				TimeFrameModel = new TimeFrameModel
				{
					Start = CurrentDate.Date,
					Stop = CurrentDate.Date.AddDays(1)
				}
			};

			List<AuditMetadataModel> audits;
			if (showIndicator)
				audits = await DialogService.RunWithIndicator("", () => _auditMetadataService.All(request));
			else
				audits = await Task.Run(() => _auditMetadataService.All(request));

			// A load for a day that is no longer shown (Next or Back was tapped meanwhile) is
			// dropped, so a slower earlier load cannot replace the shown day's list.
			if (request.TimeFrameModel.Start != CurrentDate.Date)
				return;

			// A dropped stale load returns before this point, so the newer load for the shown day
			// is the one that clears IsRefreshing.
			IsRefreshing = false;
			AuditList = audits;
			OnPropertyChanged(nameof(AuditList));
		}
	}
}
