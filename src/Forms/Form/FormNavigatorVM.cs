/*
 * Drives a survey through its pages. The form JSON is parsed into a FormModel, and each page model
 * becomes a page and view model chosen by page type. Each view model's Completed event then
 * advances to the following page. When no page follows, the answered form is wrapped with the
 * company and location and saved to the local database as JSON. The form is then re-parsed from
 * the stored JSON and the survey restarts at its first page. Navigation must be assigned before
 * the first PushPage call.
 */
using Newtonsoft.Json;
using TalvoNex.Core.Models.Form;
using TalvoNex.Core.Models.Form.Page;
using TalvoNex.Core.Models.Form.Question;
using Xamarin.Forms;
using TalvoNex.Core.Models.AuditMetadata;
using App.Module.Base.Services;
using System;
using App.Forms.Form.SmilesPage;
using App.Forms.Form.QuestionsPage;
using App.Forms.Form.FormPage;
using App.Forms.Form.ThankYouPage;
using App.Module.CustomerRate.Feedback.Services;
using App.Module.CustomerRate.Feedback.Models;
using App.Forms.Form.MultipleAnswer;
using App.Module.CustomerRate.Views.Forms;

namespace App.Forms.Form
{
    public class FormNavigatorVM
    {
        /// <summary>
        /// The raw JSON is kept so that an unanswered FormModel can be parsed again after each
        /// finished run.
        /// </summary>
        private string _formJson;

        /// <summary>
        /// The one survey page on the navigation stack. PushPage removes it once the next page is
        /// pushed.
        /// </summary>
        private Page _currentPage;

        /// <summary>
        /// Copied into every page view model GetUIPage creates. The page views use it to hide the
        /// back button.
        /// </summary>
        public bool LiveMode { get; set; }

        public FormModel FormModel { get; set; }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Parsing happens here, so FormModel is ready before any page is pushed.
        /// </summary>
        public FormNavigatorVM(string formJson)
        {
            _formJson = formJson;
            this.FormModel = JsonConvert.DeserializeObject<FormModel>(formJson);
        }

        /// <summary>
        /// A null current page means start at the first page. Otherwise returns the first page in
        /// list order whose Order is higher and whose type has a view, so Pages must be sorted. For
        /// example, with orders 1, 2, 5, the page after 2 is 5. Returns null after the last page.
        /// </summary>
        private PageModel GetNextPage(PageModel currentPageModel)
        {
            if (currentPageModel == null)
            {
                // This returns Pages[0] even when its type has no view, in which case PushPage
                // skips ahead. An empty Pages collection throws here.
                return this.FormModel.Pages[0];
            }
            PageModel nextPage = null;
            foreach (var page in this.FormModel.Pages)
            {
                // Enum.IsDefined drops type values that are not members of PageType. A defined
                // type without a view still passes and is skipped later by PushPage.
                if (page.Order > currentPageModel.Order && Enum.IsDefined(typeof(PageType), page.Type))
                {
                    nextPage = page;
                    break;
                }
            }
            return nextPage;
        }

        /// <summary>
        /// Navigation must be set first. The previous page is removed so the stack keeps one survey
        /// page. Page types with no view are skipped: the next page with a view is shown instead.
        /// </summary>
        public void PushPage(PageModel pageModel)
        {
            var uiPage = GetUIPage(pageModel);
            if (uiPage == null)
            {
                var nextPageModel = GetNextPage(pageModel);
                if (nextPageModel != null)
                {
                    // If no later page has a view, nothing is pushed and the current page stays on
                    // screen.
                    PushPage(nextPageModel);
                }
                return;
            }
            // The binding context must implement IPageVM. Its Completed event is the only way this
            // class learns the page is done.
            var vm = uiPage.BindingContext as IPageVM;
            vm.Completed += OnPageCompleted;
            // PushAsync is not awaited, so the previous page is removed while the push may still
            // be animating.
            Navigation.PushAsync(uiPage);
            if (this._currentPage != null)
            {
                Navigation.RemovePage(this._currentPage);
            }
            this._currentPage = uiPage;
        }

        /// <summary>
        /// Stores the finished form in the local database as one JSON row, stamped with the current
        /// UTC time. The company and location ids come from the shared customer-rate state at save
        /// time.
        /// </summary>
        private void AddForSync(FormModel formModel)
        {
            var model = new CreateAuditRequest
            {
                CompanyId = CustomerRateState.Instance.CompanyId,
                LocationId = CustomerRateState.Instance.LocationId,
                Form = formModel
            };
            var db = DependencyService.Get<DatabaseService>();
            var data = new DbData
            {
                CreationDate = DateTime.UtcNow,
                Data = JsonConvert.SerializeObject(model)
            };
            db.Save(data);            
        }

        /// <summary>
        /// The next page is found from the sender's PageModel, not from _currentPage, so each view
        /// model reports its own position.
        /// </summary>
        private void OnPageCompleted(object sender, System.EventArgs e)
        {
            var vm = sender as IPageVM;
            if (vm == null)
            {
                return;
            }
            var currentPageModel = vm.PageModel;
            var nextPageModel = GetNextPage(currentPageModel);
            if (nextPageModel == null)
            {
                // It's the finish
                AddForSync(this.FormModel);
                // Reset survey to initial version
                this.FormModel = JsonConvert.DeserializeObject<FormModel>(_formJson);

                // The first page comes from the newly parsed model, so the next run binds to fresh
                // answer objects instead of the ones just saved.
                nextPageModel = this.FormModel.Pages[0];                
            }
            PushPage(nextPageModel);
        }

        /// <summary>
        /// Builds a new view model and page for each call and passes LiveMode on. A page type
        /// without a case returns null, which PushPage treats as a page to skip.
        /// </summary>
        private Page GetUIPage(PageModel pageModel)
        {
            ContentPage uiPage = null;
            switch (pageModel.Type)
            {
                case PageType.Emoji:
                    
                    var smilesVm = new SmilesVM(pageModel);
                    smilesVm.LiveMode = LiveMode;
                    uiPage = new SmilesPage.SmilesPage(smilesVm);
                    break;

                case PageType.SingleAnswer:

                    var questionsVm = new QuestionsVM(pageModel);
                    questionsVm.LiveMode = LiveMode;
                    uiPage = new QuestionsPage.QuestionsPage(questionsVm);
                    break;

                case PageType.MultipleAnswer:

                    var multiVm = new MultipleAnswerVM(pageModel);
                    multiVm.LiveMode = LiveMode;
                    uiPage = new MultipleAnswerPage(multiVm);
                    break;

                case PageType.Form:

                    var formVm = new FormVM(pageModel);
                    formVm.LiveMode = LiveMode;
                    uiPage = new SurveyPage(formVm);                    
                    break;

                case PageType.EndPage:

                    var thankYouVm = new ThankYouVM(pageModel);
                    thankYouVm.LiveMode = LiveMode;
                    uiPage = new ThankYouPage.ThankYouPage(thankYouVm);
                    break;
            }
            return uiPage;
        }
    }
}
