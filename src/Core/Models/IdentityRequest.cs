/*
 * Request bodies that name a company, and optionally one item in it.
 */
namespace TalvoNex.Core.Models.Common.Api
{
    public class IdentityRequest
    {
        public int CompanyId { get; set; }
    }

    public class IdentityItemRequest : IdentityRequest
    {
        public int ItemId { get; set; }
    }
}
