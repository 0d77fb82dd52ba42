/*
 * Maps a numeric feedback rating to display data: a name, a hex colour and an image file name.
 * Four static instances cover ratings 2 through 5. Get returns one of these shared objects rather
 * than a new one, so every caller asking for the same rating receives the same instance.
 */
using TalvoNex.Core.Models;

namespace App.Forms.Audit.Converters
{
    public class FeedbackRate
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public string Color { get; set; }
        public int Rate { get; set; }

        /// <summary>
        /// Static and created once per app domain. It is shared by all callers of Get.
        /// </summary>
        private static FeedbackRate RateBad = new FeedbackRate
        {
            Rate = 2,
            Name = "Bad",
            Color = "#E66245",
            Image = "rate_bad.png"
        };

        private static FeedbackRate RateNormal = new FeedbackRate
        {
            Rate = 3,
            Name = "Normal",
            Color = "#E6B845",
            Image = "rate_normal.png"
        };

        private static FeedbackRate RateGood = new FeedbackRate
        {
            Rate = 4,
            Name = "Good",
            Color = "#45B3E6",
            Image = "rate_good.png"
        };

        private static FeedbackRate RateVeryGood = new FeedbackRate
        {
            Rate = 5,
            Name = "Very Good",
            Color = "#5CCA5C",
            Image = "rate_very_good.png"
        };

        /// <summary>
        /// Any rating outside 2 to 5 falls back to Good. For example, Get(0), Get(1) and Get(7) all
        /// return the Rate 4 instance, so an unrated item shows the Good colour and image.
        /// </summary>
        public static FeedbackRate Get(int rate)
        {
            switch (rate)
            {
                case 2: // Bad
                    return RateBad;

                case 3: // Normal
                    return RateNormal;

                case 4: // Good
                    return RateGood;

                case 5: // Very good
                    return RateVeryGood;

                default:
                    return RateGood;
            }
        }
    }
}
