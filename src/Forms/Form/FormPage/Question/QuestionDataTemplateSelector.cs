/*
 * Chooses a list row template for each question by its type. Free text gets a text box view,
 * multiple choice an editor view, and any other type a placeholder view. Templates are cached per
 * question type in this selector instance, so each type's template is built once and then reused
 * for every row of that type.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using TalvoNex.Core.Models.Form.Question;
using TalvoNex.Core.Models.Form.Page;

namespace App.Forms.Form.FormPage.Question
{
    public class QuestionDataTemplateSelector : DataTemplateSelector
    {
        private ContentView GetQuestionView(FormVM vm, QuestionModel question)
        {
            ContentView contentView = null;
            switch (question.Type)
            {
                case QuestionType.FreeText:
                    contentView = new Views.TextBoxView();
                    break;

                case QuestionType.MultipleChoice:
                    contentView = new Views.EditorView();
                    break;

                default:
                    contentView = new Views.FakeView();
                    break;
            }
            return contentView;
        }

        /// <summary>
        /// One template per QuestionType. Its factory captures the first question seen of that
        /// type, but only that question's Type affects which view is built.
        /// </summary>
        private Dictionary<QuestionType, DataTemplate> _templates = new Dictionary<QuestionType, DataTemplate>();

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var vm = container.BindingContext as FormVM;
            // The item must be a QuestionModel. Otherwise question is null and reading its Type
            // throws.
            var question = item as QuestionModel;

            if (_templates.ContainsKey(question.Type))
            {
                return _templates[question.Type];
            }

            // The factory runs whenever a row is created from this template, giving each row its
            // own view instance.
            var template = new DataTemplate(() =>
            {
                var view = GetQuestionView(vm, question);

                return new ViewCell { View = view };
            });


            _templates.Add(question.Type, template);
            return _templates[question.Type];
        }
    }
}
