using System;
using TalvoNex.Core.Models.Form;

namespace TalvoNex.Core.Models.AuditMetadata
{
    /// <summary>
    /// One uploaded feedback. Form is filled only when a single feedback is asked for.
    /// </summary>
    public class AuditMetadataModel
    {
        public int Id { get; set; }
        public int? Rate { get; set; }
        public DateTime CreationDate { get; set; }
        public FormModel Form { get; set; }
    }

    public class CreateAuditRequest
    {
        public int CompanyId { get; set; }
        public int LocationId { get; set; }
        public FormModel Form { get; set; }
    }
}
