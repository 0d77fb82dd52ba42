using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using App.Forms;
using App.Module.Base.UI.Services;
using App.Module.CustomerRate.Feedback.ViewModels;
using TalvoNex.Core.Models.AuditMetadata;
using TalvoNex.Core.Models.Auth;
using TalvoNex.Core.Models.Common.Api;
using TalvoNex.Core.Models.Form;
using TalvoNex.Core.Models.Form.Page;
using TalvoNex.Core.Models.Form.Question;
using TalvoNex.Core.Models.Location;
using TalvoNex.Core.Models.Location.Api;
using TalvoNex.Core.Services;
using TalvoNex.Core.Services.Audit;
using TalvoNex.Core.Services.Location;
using Xunit;

namespace Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Signs in as a new account, whose company has one location and today's feedback with
        /// these rates.
        /// </summary>
        static void SignInWithFeedback(params int[] rates)
        {
            // The fresh start comes first, so the files it deletes are gone before the credentials
            // below are saved.
            Phone.Start();
            // A new address on each call gives each test its own account and company, because
            // registering makes a company per account and feedback is looked up by company.
            var email = $"report{Guid.NewGuid():N}@example.com";
            var user = new AuthService().Register(new RegisterRequest { Email = email, Name = "Rita Report", Password = "pass1" });
            // The registered user's FacilityId is the Id of the company made for it, so it serves
            // as the company here.
            var location = new LocationService().CreateOrEdit(new EditLocationRequest
            {
                Identity = new IdentityRequest { CompanyId = user.FacilityId },
                Model = new LocationModel { CompanyId = user.FacilityId, Name = "Report Desk" }
            });
            foreach (var rate in rates)
            {
                var section = new SectionModel();
                section.Questions.Add(new QuestionModel { Name = "rate", Text = "Rate", Answer = rate.ToString() });
                section.Questions.Add(new QuestionModel { Name = "comment", Text = "Comment", Answer = $"Comment {rate}" });
                var form = new FormModel();
                form.Pages.Add(new PageModel { Type = PageType.Emoji, Sections = { section } });
                new AuditMetadataService().Create(new CreateAuditRequest { CompanyId = user.FacilityId, LocationId = location.ItemId, Form = form });
            }
            new CredentialsService().SaveCredentials(email, "pass1");
            Phone.Host.Invoke(() =>
            {
                CustomerRateState.Instance.SelectLocation(new LocationModel { Id = location.ItemId, Name = "Report Desk" });
                // Today is chosen because the feedback above was created just now.
                CustomerRateState.Instance.CurrentDate = DateTime.Now;
            });
            // This start keeps securestorage.xml and stat.xml, which the first start deleted.
            Phone.Start(fresh: false);
            Phone.Tap("[tab] Reports");
        }

        /// <summary>
        /// The screen's lines from the one holding the text, as far as the count asks.
        /// </summary>
        static string[] Lines(string text, int count)
        {
            // Each line is cut after its first space and then trimmed, so a numbered control such
            // as 7. Very Good reads Very Good.
            var lines = Phone.Host.Screen.Split('\n').Select(l => l.Substring(l.IndexOf(' ') + 1).Trim()).ToList();
            // If no line equals the text, IndexOf gives -1 and Skip skips nothing, so the lines
            // are taken from the top.
            return lines.Skip(lines.IndexOf(text)).Take(count).ToArray();
        }

        [Fact]
        public void ReportCountsTheDayPerRate()
        {
            // Rates 5, 2, 5 and 4 give Very Good 2, Good 1, Normal 0, Bad 1 and a total of 4.
            SignInWithFeedback(5, 2, 5, 4);

            Phone.See("Total");
            Phone.See("[image] rate_very_good.png");
            Assert.Equal(new[] { "Very Good", "2", "[row]", "[image] rate_good.png", "Good", "1", "[row]", "[image] rate_normal.png", "Normal", "0", "[row]", "[image] rate_bad.png", "Bad", "1", "Total", "4" },
                Lines("Very Good", 16));
        }

        [Fact]
        public void FeedbackListShowsTheDayAndAnEmptyDay()
        {
            SignInWithFeedback(3, 5);
            Phone.See("Total");
            // Rate 3 falls under Normal. The list still shows the rate 5 feedback, so it holds the
            // whole day and not only that row.
            Phone.Tap("Normal");

            Phone.See("== Feedbacks");
            Phone.See("Very Good");
            Assert.Contains("[image] rate_normal.png", Phone.Host.Screen);
            Assert.Contains(DateTime.Now.ToString("ddd, dd MMM"), Phone.Host.Screen);
            Assert.DoesNotContain("No feedback for this day.", Phone.Host.Screen);

            // Back steps to the day before, which has no feedback for this account.
            Phone.Tap("[button] Back");
            Phone.See("No feedback for this day.");
            Assert.DoesNotContain("Very Good", Phone.Host.Screen);
            Assert.Contains(DateTime.Now.AddDays(-1).ToString("ddd, dd MMM"), Phone.Host.Screen);
        }

        [Fact]
        public void AnEarlierDaysSlowerLoadDoesNotReplaceTheShownDay()
        {
            Phone.Start();
            var today = DateTime.Now.Date;
            var api = new HttpListener();
            api.Prefixes.Add("http://127.0.0.1:5081/");
            api.Start();
            var answered = 0;
            // Today's list holds one feedback and comes a second late; tomorrow's comes at once.
            _ = Task.Run(async () =>
            {
                while (api.IsListening)
                {
                    var context = await api.GetContextAsync();
                    _ = Task.Run(async () =>
                    {
                        // Only today's request is held back, so it is sent first but answered
                        // last.
                        var late = new StreamReader(context.Request.InputStream).ReadToEnd().Contains(today.ToString("yyyy-MM-dd"));
                        await Task.Delay(late ? 1000 : 0);
                        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(late ? "[{\"Id\":1,\"Rate\":5}]" : "[]"));
                        context.Response.Close();
                        Interlocked.Increment(ref answered);
                    });
                }
            });
            var apiUrl = typeof(AppState).GetProperty(nameof(AppState.APIUrl));
            var url = AppState.Instance.APIUrl;
            apiUrl.SetValue(AppState.Instance, "http://127.0.0.1:5081/");
            AuditListVM list = null;
            try
            {
                Phone.Host.Invoke(() =>
                {
                    CustomerRateState.Instance.CurrentDate = today;
                    list = new AuditListVM();
                    list.OnLoadDataCommand.Execute(null);
                    list.NextCommand.Execute(null);
                });
                // After both answers arrive, the pause and an empty Invoke give the late answer
                // time to reach the view model on the main thread before the checks run.
                Phone.Until(() => answered == 2);
                Thread.Sleep(500);
                Phone.Host.Invoke(() => { });
            }
            finally
            {
                apiUrl.SetValue(AppState.Instance, url);
                api.Stop();
            }

            // Tomorrow's empty list must remain; the late one-item answer for today must not
            // replace it.
            Assert.Equal(today.AddDays(1), list.CurrentDate.Date);
            Assert.Empty(list.AuditList);
        }

        [Fact]
        public void OneFeedbackShowsItsAnswers()
        {
            SignInWithFeedback(4);
            Phone.See("Total");
            Phone.Tap("Good");
            Phone.See("== Feedbacks");
            Phone.See("[image] rate_good.png");
            // Tapping the row's image opens that feedback, which lists each question as its text,
            // a dash and its answer.
            Phone.Tap("[image] rate_good.png");

            Phone.See("== Feedback");
            Phone.See("[row] Rate - 4");
            Assert.Contains("[row] Comment - Comment 4", Phone.Host.Screen);
        }
    }
}
