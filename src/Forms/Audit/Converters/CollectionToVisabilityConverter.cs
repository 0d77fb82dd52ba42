/*
 * Binding converter that gives true when the value is a collection with at least one item. Any
 * non-null parameter inverts the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using TalvoNex.Core.Models.Form.Question;
using Xamarin.Forms;

namespace App.Forms.Audit.Converters
{
    public class CollectionToVisabilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var collection = value as ICollection;
            if (collection == null)
            {
                // A null or non-ICollection value gives false even when a parameter asks for
                // inversion. ConvertBack passes the value through unchanged.
                return false;
            }
            var visible = collection.Count > 0;
            if(parameter != null)
            {
                return !visible;
            }
            return visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
