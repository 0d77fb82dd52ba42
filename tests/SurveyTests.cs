/*
 * Exercises the survey path end to end: a live run through every page queues one audit request in
 * the local database, and a sync pass uploads it and empties the queue. Queue clears the database
 * first, so row counts start from zero. SyncPass calls the sync service's non-public handler
 * directly to run one pass on demand. The other tests check that a failed upload keeps the row for
 * the next pass. They also check that the form navigator moves to the next higher page order,
 * skips pages without a view and starts again after the last one.
 */
using System;
using System.Linq;
using System.Reflection;
using App.Forms;
using App.Forms.Form;
using App.Module.CustomerRate.Feedback.Models;
using App.Module.CustomerRate.Feedback.Services;
using Newtonsoft.Json;
using TalvoNex.Core.Models.AuditMetadata;
using TalvoNex.Core.Models.AuditMetadata.Api;
using TalvoNex.Core.Models.Common;
using TalvoNex.Core.Models.Common.Api;
using TalvoNex.Core.Models.Form;
using TalvoNex.Core.Models.Form.Page;
using TalvoNex.Core.Models.Location;
using TalvoNex.Core.Models.Location.Api;
using TalvoNex.Core.Services.Audit;
using TalvoNex.Core.Services.Location;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    public class SurveyTests
    {
        static DatabaseService Queue()
        {
            var db = DependencyService.Get<DatabaseService>();
            // Every row is deleted, so later Single, Empty and count checks see only what the test
            // itself queues.
            db.All().ForEach(row => db.Delete(row.Id));
            return db;
        }

        static void SyncPass()
        {
            // Process is non-public and takes a sender and event arguments, so it is reached by
            // reflection and given a null sender and empty arguments.
            typeof(AuditSyncService).GetMethod("Process", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new AuditSyncService(), new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void SurveyThroughEveryPageIsQueuedAndUploaded()
        {
            Phone.SignIn();
            var db = Queue();
            // A new location is created for company 1, so the queued audit and the later server
            // listing can be matched by its new id.
            var response = new LocationService().CreateOrEdit(new EditLocationRequest
            {
                Identity = new IdentityRequest { CompanyId = 1 },
                Model = new LocationModel { CompanyId = 1, Name = "Survey Desk" }
            });
            // The location is selected inside Host.Invoke, like the other state and page changes
            // in these tests, so the survey is tied to it.
            Phone.Host.Invoke(() => CustomerRateState.Instance.SelectLocation(new LocationModel { Id = response.ItemId, Name = "Survey Desk" }));

            Phone.Tap("Visitor Survey");
            Phone.Answer("Run in Live Mode", "Yes");
            Phone.See("== Your Visit");
            // The good face is recorded as rate=4 in the queued answers checked below.
            Phone.Tap("rateGood");
            Phone.Tap("[row] Product");
            Phone.See("== Highlights");
            Phone.Tap("Staff");
            Phone.Tap("Cleanliness");
            Phone.See("app_check_icon");
            Phone.Tap("[button] Next");
            Phone.Type("[entry]", "Great staff");
            Phone.Type("[editor]", "More chairs");
            Assert.Contains("Will you visit again?", Phone.Host.Screen);
            Phone.Tap("[button] Next");
            Phone.See("Thank you for your feedback!");
            // The back input is answered with a no-back-button note in Phone.Printed, checked
            // below; tapping the closing text returns to the first survey page.
            Phone.Host.Input("back");
            Phone.Tap("Have a nice day.");
            Phone.See("== Your Visit");

            var row = db.All().Single();
            var queued = JsonConvert.DeserializeObject<CreateAuditRequest>(row.Data);
            Assert.Equal((1, response.ItemId), (queued.CompanyId, queued.LocationId));
            // Only answered questions are kept, in page, section and question order, so the
            // expected array must follow the form's layout.
            var answers = queued.Form.Pages.SelectMany(p => p.Sections).SelectMany(s => s.Questions)
                .Where(q => !string.IsNullOrEmpty(q.Answer)).Select(q => $"{q.Name}={q.Answer}");
            Assert.Equal(new[] { "rate=4", "reason_product=selected", "like_staff=selected", "like_cleanliness=selected", "comment=Great staff", "suggestion=More chairs" }, answers);
            Assert.Contains("(no back button)", Phone.Printed);

            SyncPass();

            Assert.Empty(db.All());
            // The listing is limited to this location and to a window from today's local midnight
            // to the next, so the single audit found is the one just uploaded.
            var listed = new AuditMetadataService().All(new GetAuditsRequest
            {
                CompanyId = 1,
                LocationId = response.ItemId,
                TimeFrame = TimeFrameFilter.Custom,
                TimeFrameModel = new TimeFrameModel { Start = DateTime.Now.Date, Stop = DateTime.Now.Date.AddDays(1) }
            });
            Assert.Equal(4, listed.Single().Rate);
        }

        [Fact]
        public void FailedUploadKeepsTheRow()
        {
            Phone.Start();
            var db = Queue();
            // A minimal request with an empty form is enough, because the test only checks whether
            // the row survives.
            db.Save(new DbData { CreationDate = DateTime.UtcNow, Data = JsonConvert.SerializeObject(new CreateAuditRequest { CompanyId = 1, Form = new FormModel() }) });
            var apiUrl = typeof(AppState).GetProperty(nameof(AppState.APIUrl));
            var url = AppState.Instance.APIUrl;
            // With the API pointed at an address expected to fail, the pass must keep the row. The
            // URL is restored in finally, and the second pass then removes the row.
            apiUrl.SetValue(AppState.Instance, "http://127.0.0.1:1/");
            try
            {
                SyncPass();
            }
            finally
            {
                apiUrl.SetValue(AppState.Instance, url);
            }

            Assert.Single(db.All());
            SyncPass();
            Assert.Empty(db.All());
        }

        [Fact]
        public void NavigatorGoesToTheNextHigherOrderThenRestarts()
        {
            Phone.Start();
            var db = Queue();
            var form = new FormModel();
            foreach (var order in new[] { 0, 1, 2, 3, 5, 6 })
            {
                // Orders 0, 3 and 6 have a page type with no view: first, between and last.
                form.Pages.Add(new PageModel { Order = order, Title = $"Page {order}", Type = order % 3 == 0 ? (PageType)9 : PageType.EndPage });
            }
            // With LiveMode on, going past the last page leaves one queued row, which the final
            // check counts.
            var navigator = new FormNavigatorVM(JsonConvert.SerializeObject(form)) { LiveMode = true };
            NavigationPage navigation = null;
            Phone.Host.Invoke(() =>
            {
                navigation = new NavigationPage(new ContentPage { Title = "Forms" });
                Application.Current.MainPage = navigation;
                navigator.Navigation = navigation.Navigation;
                // The run starts at order 0, which has no view, so the first page shown is
                // expected to be Page 1.
                navigator.PushPage(navigator.FormModel.Pages[0]);
            });

            // Order 3 has no view and order 4 does not exist, so Page 2 is followed by Page 5.
            // After Page 5 the only higher order, 6, has no view, so the form ends and Page 1 is
            // shown again.
            foreach (var title in new[] { "Page 1", "Page 2", "Page 5" })
            {
                Phone.See("== " + title);
                // A depth of 2, the root plus one page, means each step replaces the current page
                // instead of stacking it.
                Assert.Equal(2, navigation.StackDepth);
                Phone.Tap("[tap] mainView");
            }

            Phone.See("== Page 1");
            Assert.Single(db.All());
        }
    }
}
