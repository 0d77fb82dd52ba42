/*
 * View model for a single-answer survey page. It exposes the first section's title and questions
 * and raises Completed when its next command runs. QuestionsPage runs that command as soon as an
 * answer is tapped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using TalvoNex.Core.Models;
using TalvoNex.Core.Models.Form.Page;
using TalvoNex.Core.Models.Form.Question;
using Xamarin.Forms;

namespace App.Forms.Form.QuestionsPage
{
    public class QuestionsVM : BaseViewModel, IPageVM
    {
        public bool LiveMode { get; set; }

        public PageModel PageModel { private set; get; }

        public ICommand OnNextCommand { get; private set; }

        public string Title { get; set; }

        public List<QuestionModel> QuestionList { get; set; } = new List<QuestionModel>();

        public  event EventHandler Completed;

        public QuestionsVM(PageModel pageModel)
        {
            // The command parameter is forwarded but unused, so callers may pass null.
            OnNextCommand = new Command(obj =>
            {
                OnNext(obj);
            });

            this.PageModel = pageModel;
            Init();
        }

        private void Init()
        {
            if (this.PageModel == null)
            {
                return;
            }
            // No sections leaves an empty question list and a null title. Sections must not be
            // null.
            if (this.PageModel.Sections.Count == 0)
            {
                return;
            }
            var section = this.PageModel.Sections[0];
            Title = section.Title;
            // The list is shared with the page model rather than copied, so the chosen answer is
            // stored in the form itself.
            QuestionList = this.PageModel.Sections[0].Questions;
        }

        private void OnNext(object obj)
        {
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }
    }
}
