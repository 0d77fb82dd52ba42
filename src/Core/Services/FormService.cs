/*
 * Reads forms from the server: the list of a company's form names, and one form's raw JSON.
 */
using System.Collections.Generic;
using TalvoNex.Core.Models.Common.Api;
using TalvoNex.Core.Models.FormMetadata;

namespace TalvoNex.Core.Services.Form
{
    public class FormService : ApiService
    {
        /// <summary>
        /// The form's JSON as the server keeps it.
        /// </summary>
        public string GetString(IdentityItemRequest request)
        {
            // Calls the untyped Post, so the reply text comes back without deserializing, or null
            // when Post gives null.
            return Post("api/form/get", Newtonsoft.Json.JsonConvert.SerializeObject(request));
        }
    }

    public class FormMetadataService : ApiService
    {
        public List<FormMetadataModel> All(IdentityRequest request)
        {
            return Post<List<FormMetadataModel>>("api/form/list", request) ?? new List<FormMetadataModel>();
        }
    }
}
