/*
 * Static helpers: a TimeSpan extension that spells out days, hours, minutes and seconds, and an
 * email check that accepts input only when MailAddress parses it back to exactly the same text.
 */
using System;
using System.Net.Mail;

namespace App.Tools
{
    public static class GeneralHelpers
    {
        public static string ToReadableString(this TimeSpan span)
        {
            // Each part appears when its absolute value is positive and prints the signed
            // component; 1 d 2 h 0 min 5 s gives "1 d 2 h 5 sec", and milliseconds are ignored.
            var readable = string.Format("{0}{1}{2}{3}",
                span.Duration().Days > 0 ? string.Format("{0:0} d ", span.Days) : string.Empty,
                span.Duration().Hours > 0 ? string.Format("{0:0} h ", span.Hours) : string.Empty,
                span.Duration().Minutes > 0 ? string.Format("{0:0} min ", span.Minutes) : string.Empty,
                span.Duration().Seconds > 0 ? string.Format("{0:0} sec", span.Seconds) : string.Empty);
            if (readable.EndsWith(", ")) readable = readable.Substring(0, readable.Length - 2);
            // Spans under a second, such as 500 ms, come out as "0 sec".
            if (string.IsNullOrEmpty(readable)) readable = "0 sec";
            return readable;
        }
        public static bool IsValidEmail(string input)
        {
            try
            {
                var addr = new MailAddress(input);
                return addr.Address == input;
            }
            catch
            {
                return false;
            }
        }
    }
}
