/*
 * Formats a DateTime binding value as abbreviated weekday, two-digit day and abbreviated month,
 * such as "Mon, 05 Feb".
 */
using System;
using System.Globalization;
using TalvoNex.Core.Models;
using TalvoNex.Core.Models.AuditMetadata;
using TalvoNex.Core.Models.Form.Question;
using Xamarin.Forms;

namespace App.Forms.Audit.Converters
{
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // The value must be a boxed DateTime. Any other non-null type makes this cast throw.
            // The culture argument is not used, so the names follow the thread's current culture.
            var date = (DateTime) value;
            return date.ToString("ddd, dd MMM");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
