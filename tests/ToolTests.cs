/*
 * Covers app-level helpers: the rate-this-app prompt kept in a stat file, the first rating step of
 * both form kinds, the HTML view page, file export, the busy indicator and the stored device id.
 * Most tests start the app through Phone and then drive one helper directly. The rate tests write
 * the stat file with StartWithStat and read it back after each answer to see what the prompt
 * changed.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using App.Forms.Services;
using App.Module.Base.Tools;
using App.Module.CustomerRate.ViewModels.Forms;
using App.Module.CustomerRate.Views.Forms;
using App.Module.UI.Base.Views;
using App.Services;
using App.Tools;
using TalvoNex.Core.Models.Form;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    public class ToolTests
    {
        /// <summary>
        /// The stat file sits in the app's personal folder and is written and read with
        /// FileStorage.
        /// </summary>
        static string StatPath => Path.Combine(Phone.Personal, "stat.xml");

        /// <summary>
        /// The file is written between a fresh start and a non-fresh restart, so the restart reads
        /// these counts.
        /// </summary>
        static AppRateStat StartWithStat(AppRateStat stat)
        {
            Phone.Start();
            new FileStorage().SerializeObject(stat, StatPath);
            Phone.Start(fresh: false);
            return stat;
        }

        [Fact]
        public void RatePromptAtItsThresholdWithEachAnswer()
        {
            // From 49, the first restart shows no prompt and the second does. After Remind Me
            // Later the stat holds UsesCount 51, PromtCount 1 and Rated false.
            StartWithStat(new AppRateStat { UsesCount = 49 });
            Phone.See("[button] Login");
            Assert.Null(Phone.Host.Dialog);

            Phone.Start(fresh: false);
            Phone.Answer("Rate This App\nIf you like this app, could you please rate it.", "Remind Me Later");
            var stat = new FileStorage().DeSerializeObject<AppRateStat>(StatPath);
            Assert.Equal((51, 1, false), (stat.UsesCount, stat.PromtCount, stat.Rated));

            // With UsesCount 100 and one earlier prompt, Rate It Now opens the store page and
            // marks the stat as rated.
            StartWithStat(new AppRateStat { UsesCount = 100, PromtCount = 1 });
            Phone.Answer("Rate This App", "Rate It Now");
            Phone.Until(() => Phone.Printed.Contains("[open] https://play.google.com/store/apps/details?id=com.example.feedback"));
            Assert.True(new FileStorage().DeSerializeObject<AppRateStat>(StatPath).Rated);

            // At 60 with no earlier prompt the dialog appears; No, Thanks also marks the stat
            // rated, and the next start shows no dialog.
            StartWithStat(new AppRateStat { UsesCount = 60 });
            Phone.Answer("Rate This App", "No, Thanks");
            Phone.Until(() => new FileStorage().DeSerializeObject<AppRateStat>(StatPath).Rated);
            Phone.Start(fresh: false);
            Phone.See("[button] Login");
            Assert.Null(Phone.Host.Dialog);
            // The stat file is removed so later tests do not start with these counts.
            File.Delete(StatPath);
        }

        [Fact]
        public void FaceTapOpensTheSecondStepWithItsScore()
        {
            Phone.Start();
            var form = new FormModel { Name = "Quick Poll" };
            // The same checks run against the NPS and the custom first step, each as the root of a
            // new NavigationPage.
            foreach (var firstStep in new Func<ContentPage>[] { () => new NPSFormStep1Page(new NPSFormStep1VM(form)), () => new CustomFormStep1Page(new CustomFormStep1VM(form)) })
            {
                Phone.Host.Invoke(() => Application.Current.MainPage = new NavigationPage(firstStep()));
                Phone.See("Quick Poll");

                Phone.Tap("[tap] rateGood");

                Phone.See("== Feedback");
                Assert.Contains("[entry] (Notes)", Phone.Host.Screen);
                var secondStep = Phone.Host.Invoke(() => ((NavigationPage)Application.Current.MainPage).CurrentPage.BindingContext);
                // The second step's view model is one of two types, so the score is read from
                // whichever type it is; the good face is expected to give 4.
                Assert.Equal(4, (secondStep as NPSFormStep2VM)?.Score ?? ((CustomFormStep2VM)secondStep).Score);
            }
        }

        [Fact]
        public void HtmlViewPageShowsEmbeddedTextAndAddresses()
        {
            Phone.Start();
            var page = Phone.Host.Invoke(() => new HtmlViewPage("Help"));
            Phone.Host.Invoke(() =>
            {
                // The embedded file's raw XML text is expected on the page; LoadUrl then switches
                // the page to a web view of that address.
                page.LoadFromEmbedded("settings.xml");
                Application.Current.MainPage = new NavigationPage(page);
            });
            Phone.See("== Help");
            Assert.Contains("<param name=\"api_url\">", Phone.Host.Screen);

            Phone.Host.Invoke(() => page.LoadUrl("http://127.0.0.1:5080/help"));
            Phone.See("[web] http://127.0.0.1:5080/help");
        }

        [Fact]
        public void FileExportMovesTheFileAndStartsAChooser()
        {
            Phone.Start();
            var file = Path.Combine(Phone.Personal, "report.pdf");
            File.WriteAllText(file, "%PDF");

            // Show is waited on so the file checks run after the export has finished.
            new FileExport().Show("Share report", "Day report", file).Wait();

            // The export moves the file to a fixed cache name, so the original path must be gone.
            // The share line names the PDF type and the new path.
            var exported = Path.Combine(Phone.Personal, "cache", "audit.pdf");
            Assert.False(File.Exists(file));
            Assert.Equal("%PDF", File.ReadAllText(exported));
            Assert.Contains($"[share] Share report: application/pdf file://{exported}", Phone.Printed);
        }

        [Fact]
        public async Task IndicatorIsHiddenWhenItsTaskFails()
        {
            Phone.Start();
            var dialogs = new DialogService();

            // Both the generic and the plain Task overloads must rethrow the failure and still
            // hide the loading indicator.
            await Assert.ThrowsAsync<HttpRequestException>(() => dialogs.RunWithIndicator("", Task.FromException<bool>(new HttpRequestException())));
            Assert.False(UserDialogs.Instance.IsLoading);
            await Assert.ThrowsAsync<HttpRequestException>(() => dialogs.RunWithIndicator("", Task.FromException(new HttpRequestException())));
            Assert.False(UserDialogs.Instance.IsLoading);
        }

        [Fact]
        public void DeviceIdIsMadeOnceAndKept()
        {
            Phone.Start();
            // Deleting the stored device info makes the first instance see a first visit. The
            // second instance then reads what the first saved and gets the same id.
            File.Delete(Path.Combine(Phone.Personal, "deviceinfo.xml"));

            var first = new DeviceInfoStorage();
            var second = new DeviceInfoStorage();

            Assert.True(first.FirstVisit);
            Assert.False(second.FirstVisit);
            Assert.Equal(first.DeviceInfo.Id, second.DeviceInfo.Id);
        }
    }
}
