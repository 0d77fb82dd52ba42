/*
 * Turns a question's answer state into a check icon name. "selected" gives the icon; anything
 * else, including empty or null, gives null, so unselected rows show no icon.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace App.Forms.Form.MultipleAnswer.Converters
{
    public class QuestionConverter: IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var answerState = value as string;
			if (answerState == null)
            {
				return null;
            }
			if (answerState == "selected")
            {
				return "app_check_icon";
            }
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
