/*
 * Loads one feedback by id and keeps only its answered questions. The load command receives the id
 * as its parameter and asks the server while a busy indicator shows. It then flattens pages,
 * sections and questions in form order and raises a change for Questions so the bound list
 * refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TalvoNex.Core.Models.Common.Api;
using TalvoNex.Core.Models.Form.Question;
using TalvoNex.Core.Services.Audit;
using Xamarin.Forms;

namespace App.Forms.Audit.ViewModels
{
    /// <summary>
    /// One feedback: the questions of its form that were answered, with their answers.
    /// </summary>
    public class AuditVM : BaseViewModel
    {
        public ICommand OnLoadDataCommand { get; }

        public List<QuestionModel> Questions { get; set; } = new List<QuestionModel>();

        public AuditVM()
        {
            OnLoadDataCommand = new Command(async param => await OnLoadDataAsync(param));
        }

        private async Task OnLoadDataAsync(object param)
        {
            var request = new IdentityItemRequest
            {
                ItemId = Convert.ToInt32(param),
                CompanyId = CustomerRateState.Instance.CompanyId
            };
            var audit = await DialogService.RunWithIndicator("", () => new AuditMetadataService().Get(request));

            // A failed call, or a feedback without a form, leaves an empty list rather than null.
            Questions = audit?.Form?.Pages
                .SelectMany(p => p.Sections)
                .SelectMany(s => s.Questions)
                .Where(q => !string.IsNullOrEmpty(q.Answer))
                .ToList() ?? new List<QuestionModel>();
            OnPropertyChanged(nameof(Questions));
        }
    }
}
