/*
 * View model for a form-type survey page. It exposes the title and questions of the page's first
 * section and raises Completed when the next command runs. The navigator subscribes to Completed
 * to move to the following page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using TalvoNex.Core.Models;
using TalvoNex.Core.Models.Form.Page;
using TalvoNex.Core.Models.Form.Question;
using Xamarin.Forms;

namespace App.Forms.Form
{
    public class FormVM : BaseViewModel, IPageVM
    {
        public bool LiveMode { get; set; }

        public PageModel PageModel { private set; get; }

        public ICommand OnNextCommand { get; private set; }

        public string Title { get; set; }

        public List<QuestionModel> QuestionList { get; set; } = new List<QuestionModel>();

        public event EventHandler Completed;

        public FormVM(PageModel pageModel)
        {
            // The command parameter is passed along, but OnNext ignores it.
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
            // A page with no sections keeps an empty question list and a null title. Sections
            // itself must not be null.
            if (this.PageModel.Sections.Count == 0)
            {
                return;
            }
            var section = this.PageModel.Sections[0];
            Title = section.Title;
            // The section's own list is assigned, not copied. Answers set through the view
            // therefore land in the page model that is saved when the survey ends.
            QuestionList = this.PageModel.Sections[0].Questions;
        }

        private void OnNext(object obj)
        {
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }
    }
}
