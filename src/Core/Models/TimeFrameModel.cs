using System;

namespace TalvoNex.Core.Models.Common
{
    public enum TimeFrameFilter
    {
        Custom
    }

    /// <summary>
    /// From Start up to, not including, Stop.
    /// </summary>
    public class TimeFrameModel
    {
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
    }
}
