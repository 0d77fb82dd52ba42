/*
 * Filter for the feedback list: one company location and a time frame, posted to api/audit/list.
 */
using TalvoNex.Core.Models.Common;

namespace TalvoNex.Core.Models.AuditMetadata.Api
{
    public class GetAuditsRequest
    {
        public int CompanyId { get; set; }
        public int LocationId { get; set; }
        public TimeFrameFilter TimeFrame { get; set; }
        public TimeFrameModel TimeFrameModel { get; set; }
    }
}
