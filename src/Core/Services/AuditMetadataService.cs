/*
 * Posts feedback requests to the audit endpoints: creating one, listing a location's feedback in a
 * time frame, and fetching one with its form.
 */
using System.Collections.Generic;
using App.Module.Base.Models;
using TalvoNex.Core.Models.AuditMetadata;
using TalvoNex.Core.Models.AuditMetadata.Api;
using TalvoNex.Core.Models.Common.Api;

namespace TalvoNex.Core.Services.Audit
{
    public class AuditMetadataService : ApiService
    {
        public RequestResponse Create(CreateAuditRequest request)
        {
            return Post<RequestResponse>("api/audit/create", request);
        }

        public List<AuditMetadataModel> All(GetAuditsRequest request)
        {
            // A failed call gives an empty list, so callers can count or bind without a null
            // check.
            return Post<List<AuditMetadataModel>>("api/audit/list", request) ?? new List<AuditMetadataModel>();
        }

        /// <summary>
        /// One feedback with its answered form.
        /// </summary>
        public AuditMetadataModel Get(IdentityItemRequest request)
        {
            // Gives null when the call fails; AuditVM then shows no questions.
            return Post<AuditMetadataModel>("api/audit/get", request);
        }
    }
}
