using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace App.Forms.Services
{
    public class AppRateService
    {
        public AppRateStat Stat { get; set; }

        void StatLoad()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var path = Path.Combine(folder, "stat.xml");
            var stat = new App.Tools.FileStorage().DeSerializeObject<AppRateStat>(path);
            if (stat == null)
            {
                stat = new AppRateStat();
            }
            Stat = stat;
        }

        void StatSave()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var path = Path.Combine(folder, "stat.xml");
            new App.Tools.FileStorage().SerializeObject(Stat, path);
        }

        /// <summary>
        /// уроверить можно ли демонстрировать запрос рейтинга этого приложения
        /// и при необходимости сделать это
        /// </summary>
        public async void Invalidate()
        {
            // Stat must already be loaded by Init, otherwise this line dereferences null.
            if (Stat.Rated)
            {
                return;
            }

            // Each earlier prompt raises both thresholds by one more step.
            var uses = UsesUntilPrompt * (Stat.PromtCount + 1);
            var days = DaysUntilPrompt * (Stat.PromtCount + 1);

            // Either limit alone is enough; the uses check goes first so only one prompt is
            // counted per call.
            if (Stat.UsesCount > uses)
            {
                await RateIt();
                return;
            }

            if ((DateTime.UtcNow - Stat.CreationDate).Days > days)
            {
                await RateIt();
            }
        }

        /// <summary>
        /// учитывать события посещения приложения
        /// </summary>
        public void Init()
        {
            StatLoad();
            Stat.UsesCount++;
            StatSave();
        }

        /// <summary>
        /// Counting the prompt raises the next thresholds, so each further prompt needs more uses
        /// or days.
        /// </summary>
        async Task RateIt()
        {
            Stat.PromtCount++;
            StatSave();

            var buttons = new[] { RateButtonLabel, RemindButtonLabel, CancelButtonLabel };
            var answer = await DependencyService.Get<App.Services.DialogService>().ActionSheet(MessageTitle + "\n" + Message, buttons);
            // Remind Me Later, or closing the sheet, leaves it to the next threshold.
            if (answer == RateButtonLabel)
            {
                OpenBrowser();
                Stat.Rated = true;
            }
            else if (answer == CancelButtonLabel)
            {
                Stat.Rated = true;
            }
            StatSave();
        }

        void OpenBrowser()
        {
            var appId = AppState.Instance.DroidAppId;
            var uri = $"https://play.google.com/store/apps/details?id={appId}";
            Device.OpenUri(new Uri(uri));
        }

        /// <summary>
        /// Количество дней перед тем как спрашивать у пользователя согласия на оценку
        /// </summary>
        public int DaysUntilPrompt { get; set; } = 10;
        /// <summary>
        /// Количество появлений экрана перед тем как спрашивать у пользователя согласия на оценку
        /// </summary>
        public int UsesUntilPrompt { get; set; } = 50;
        public string MessageTitle { get; set; } = "Rate This App";
        public string Message { get; set; } = "If you like this app, could you please rate it.";
        public string CancelButtonLabel { get; set; } = "No, Thanks";
        /// <summary>
        /// кнопка напомнить позже
        /// </summary>
        public string RemindButtonLabel { get; set; } = "Remind Me Later";
        public string RateButtonLabel { get; set; } = "Rate It Now";
    }

    public class AppRateStat
    {
        public int UsesCount { get; set; }
        public int PromtCount { get; set; }
        /// <summary>
        /// Set only when no stored stat exists, so the day count runs from first launch rather than
        /// from each load.
        /// </summary>
        public DateTime CreationDate { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// задано ли приложение уже ранее
        /// </summary>
        public bool Rated { get; set; }
    }
}
