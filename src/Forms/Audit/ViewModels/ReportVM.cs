using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using App.Forms.Audit.Converters;
using App.Module.CustomerRate.Feedback.ViewModels;
using Xamarin.Forms;

namespace App.Forms.Audit.ViewModels
{
    /// <summary>
    /// The day's report: the same feedback as the day's list, counted per rate from 5 down to 2.
    /// </summary>
    public class ReportVM : AuditListVM
    {
        public ICommand OnLoadCommand { get; }

        public List<ReportRow> Rows { get; set; } = new List<ReportRow>();

        public int Total { get; set; }

        public ReportVM()
        {
            OnLoadCommand = new Command(() =>
            {
                // The shared day may have been moved on the feedback list meanwhile.
                CurrentDate = CustomerRateState.Instance.CurrentDate;
                OnPropertyChanged(nameof(CurrentDate));
                OnLoadDataCommand.Execute(null);
            });

            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != nameof(AuditList))
                {
                    return;
                }
                Rows = new[] { 5, 4, 3, 2 }
                    .Select(rate => new ReportRow { Rate = FeedbackRate.Get(rate), Count = AuditList.Count(a => a.Rate == rate) })
                    .ToList();
                Total = AuditList.Count;
                OnPropertyChanged(nameof(Rows));
                OnPropertyChanged(nameof(Total));
            };
        }
    }

    public class ReportRow
    {
        public FeedbackRate Rate { get; set; }
        public int Count { get; set; }
    }
}
