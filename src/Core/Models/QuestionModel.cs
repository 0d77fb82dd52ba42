using System.ComponentModel;

namespace TalvoNex.Core.Models.Form.Question
{
    public enum QuestionType
    {
        FreeText,
        MultipleChoice,
        Choice,
        Rate
    }

    public class QuestionModel : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string Tag { get; set; }
        public QuestionType Type { get; set; }
        public string Answer { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells bound views that a property was changed from outside, so a row shows the new value.
        /// </summary>
        public void NewPropertyValue(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
