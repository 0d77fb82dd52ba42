/*
 * Converts an audit metadata item into one display property of its feedback rating. The converter
 * parameter picks the property: "color", "image" or "name". The rating goes through
 * FeedbackRate.Get, so unknown or missing ratings show as Good.
 */
using System;
using System.Globalization;
using TalvoNex.Core.Models.AuditMetadata;
using TalvoNex.Core.Models.Form.Question;
using Xamarin.Forms;

namespace App.Forms.Audit.Converters
{
    public class SmileConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var answerModel = value as AuditMetadataModel;
            if (answerModel == null)
            {
                return null;
            }

            var type = parameter as string;
            // This tests the raw parameter, not the cast result. A non-string parameter gets past
            // this check with type null and ends at the final return null.
            if (parameter == null)
            {
                return null;
            }
            // A null Rate becomes 0, which FeedbackRate.Get maps to Good.
            var rate = answerModel.Rate == null ? 0 : (int) answerModel.Rate;
            var feedback = FeedbackRate.Get(rate);
            if (type == "color")
            {
                return feedback.Color;
            }
            else if (type == "image")
            {
                return feedback.Image;
            }
            else if (type == "name")
            {
                return feedback.Name;
            }
            // Parameter text other than the three exact lowercase keys gives null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
