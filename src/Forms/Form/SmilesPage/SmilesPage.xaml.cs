/*
 * Shows a four-face rating page driven by a SmilesVM built from a form page model. The view model
 * takes the first section's title and its question named "rate", and that question's tag decides
 * whether the faces sit in one row or one column. Tapping a face writes a score into the
 * question's answer. It then runs the view model's next command, which raises Completed for
 * whatever drives the form.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Windows.Input;
using TalvoNex.Core.Models.Form.Page;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App.Forms.Form.SmilesPage
{
    public partial class SmilesPage : ContentPage
    {
        public SmilesPage(SmilesVM vm)
        {
            InitializeComponent();

            Module.Base.Services.AppAnalytics.SelectView(this);

            // The back button is hidden in live mode and shown otherwise.
            NavigationPage.SetHasBackButton(this, !vm.LiveMode);

            vm.Navigation = Navigation;
            BindingContext = vm;
            Title = vm.PageModel.Title;

            // Horizontal mode drops the row definitions so the faces share one row in columns 0 to
            // 3. Otherwise the column definitions are dropped and the faces stack in rows 0 to 3.
            if (vm.IsHorizontal)
            {
                mainGrid.RowDefinitions.Clear();
                Grid.SetColumn(rateBad, 0);
                Grid.SetColumn(rateNormal, 1);
                Grid.SetColumn(rateGood, 2);
                Grid.SetColumn(rateVeryGood, 3);
            }
            else
            {
                mainGrid.ColumnDefinitions.Clear();
                Grid.SetRow(rateBad, 0);
                Grid.SetRow(rateNormal, 1);
                Grid.SetRow(rateGood, 2);
                Grid.SetRow(rateVeryGood, 3);
            }

            // One recognizer is shared by all four faces, so the handler tells them apart by
            // comparing the sender with each named element.
            var gesture = new TapGestureRecognizer();
            gesture.Tapped += (sender, e) =>
            {
                // Scores run from 2 for rateBad up to 5 for rateVeryGood, so tapping rateGood
                // stores "4". The score stays 0 if the sender is none of the four.
                var result = 0;
                if(sender == rateBad)
                {
                    result = 2;
                }
                if(sender == rateNormal)
                {
                    result = 3;
                }
                if(sender == rateGood)
                {
                    result = 4;
                }
                if(sender == rateVeryGood)
                {
                    result = 5;
                }
                // The answer is written only when Init found a "rate" question, but the command
                // runs either way, so the page still completes without one.
                if(vm.SmilesQuestion != null)
                {
                    vm.SmilesQuestion.Answer = result.ToString();
                }
                vm.OnNextCommand.Execute(result);
            };

            rateVeryGood.GestureRecognizers.Add(gesture);
            rateGood.GestureRecognizers.Add(gesture);
            rateNormal.GestureRecognizers.Add(gesture);
            rateBad.GestureRecognizers.Add(gesture);
        }
    }

    public class SmilesVM : BaseViewModel, IPageVM
    {
        public bool LiveMode { get; set; }

        public event EventHandler Completed;

        public PageModel PageModel { get; }

        public ICommand OnNextCommand { get; }

        public string Title { get; set; }

        public TalvoNex.Core.Models.Form.Question.QuestionModel SmilesQuestion { get; set; }

        public bool IsHorizontal { get; set; } = false;

        public SmilesVM(PageModel pageModel)
        {
            // The command's parameter is passed on, but OnNext ignores it and only raises
            // Completed.
            OnNextCommand = new Command(obj => OnNext(obj));

            PageModel = pageModel;
            Init();
        }

        void Init()
        {
            // With no model or no sections, Title and SmilesQuestion stay null and IsHorizontal
            // stays false, which gives the vertical layout.
            if (PageModel == null)
            {
                return;
            }

            if (PageModel.Sections.Count == 0)
            {
                return;
            }
            Title = PageModel.Sections[0].Title;
            SmilesQuestion = PageModel.Sections[0].Questions.FirstOrDefault(z => z.Name == "rate");
            // The layout is horizontal only when the question exists and its Tag exactly equals
            // "horizontal", compared case-sensitively.
            IsHorizontal = !String.IsNullOrEmpty(SmilesQuestion?.Tag) && SmilesQuestion.Tag == "horizontal";
        }

        void OnNext(object obj)
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }
}
